/*
 * Parses the same text with the current culture and then with the en, fr and es cultures, logging
 * each result. Which separator counts as the decimal point and which as a thousands separator
 * depends on each culture's number format.
 */
using System.Globalization;
using UnityEngine;

namespace com.dravevik.general.utils {
    public class CheckStringToFloat : MonoBehaviour {
        public void DoTest() {
            string toFloat = "0.4";
            float test = 0.0f;
            // When TryParse fails it sets test to 0, so a failed parse logs 0.
            float.TryParse(toFloat, 
                NumberStyles.Float 
                    | NumberStyles.AllowThousands 
                    | NumberStyles.AllowDecimalPoint 
                    | NumberStyles.AllowLeadingSign, 
                    NumberFormatInfo.CurrentInfo, out test);
            Debug.Log("Result (current): " + test);
            NumberFormatInfo formatInfo = CultureInfo.GetCultureInfo("en").NumberFormat;
            float.TryParse(toFloat, 
                NumberStyles.Float 
                    | NumberStyles.AllowThousands 
                    | NumberStyles.AllowDecimalPoint 
                    | NumberStyles.AllowLeadingSign, 
                    formatInfo, out test);
            Debug.Log("Result (en): " + test);
            formatInfo = CultureInfo.GetCultureInfo("fr").NumberFormat;
            float.TryParse(toFloat, 
                NumberStyles.Float 
                    | NumberStyles.AllowThousands 
                    | NumberStyles.AllowDecimalPoint 
                    | NumberStyles.AllowLeadingSign, 
                    formatInfo, out test);
            Debug.Log("Result (fr): " + test);
            formatInfo = CultureInfo.GetCultureInfo("es").NumberFormat;
            float.TryParse(toFloat, 
                NumberStyles.Float 
                    | NumberStyles.AllowThousands 
                    | NumberStyles.AllowDecimalPoint 
                    | NumberStyles.AllowLeadingSign, 
                    formatInfo, out test);
            Debug.Log("Result (es): " + test);
        }
    }
}
