/*
 * PlayMaker action that writes a number for the current localization language into an int variable
 * and finishes at once. Ten language names map to 1 through 10 in the order listed. Any other name
 * leaves the variable's previous value unchanged, and the second log line then prints that old
 * value.
 */
using HutongGames.PlayMaker;
using I2.Loc;
using UnityEngine;

namespace com.dravevik.playmaker
{
    public class PMGetLanguageID : FsmStateAction
    {
        public FsmInt languageID;

        public override void OnEnter()
        {
            Debug.Log("Language " + LocalizationManager.CurrentLanguage);
            // The names must match the language name exactly; an unmatched name skips every case
            // without writing.
            switch(LocalizationManager.CurrentLanguage)
            {
                case "English":
                    languageID.Value = 1;
                    break;
                case "French":
                    languageID.Value = 2;
                    break;
                case "German":
                    languageID.Value = 3;
                    break;
                case "Spanish":
                    languageID.Value = 4;
                    break;
                case "Portuguese (Brazil)":
                    languageID.Value = 5;
                    break;
                case "Italian":
                    languageID.Value = 6;
                    break;
                case "Japanese":
                    languageID.Value = 7;
                    break;
                case "Korean":
                    languageID.Value = 8;
                    break;
                case "Chinese (Simplified)":
                    languageID.Value = 9;
                    break;
                case "Chinese (Traditional)":
                    languageID.Value = 10;
                    break;
            }
            Debug.Log("Lang Value: " + languageID.Value);
            Finish();
        }
    }
}
