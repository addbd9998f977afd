/*
 * A PlayMaker action that parses a string variable as a float using invariant culture and stores
 * the result in a float variable. It runs once on entry, or every frame when everyFrame is set.
 */
using System.Globalization;
using HutongGames.PlayMaker;

namespace com.dravevik.playmaker
{
	[ActionCategory(ActionCategory.Convert)]
	public class ConvertStringToFloat : FsmStateAction
	{
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[Tooltip("Variable to set.")]
		public FsmFloat floatVariable;

		[RequiredField]
		[Tooltip("Value to set it to.")]
		public FsmString stringValue;

		[Tooltip("Perform this action every frame. Useful if the Value is changing.")]
		public bool everyFrame;

		public override void Reset()
		{
			floatVariable = null;
			stringValue = null;
			everyFrame = false;
		}

		public override void OnEnter()
		{
			DoConversion();

			if (!everyFrame)
			{
				Finish();
			}
		}

		public override void OnUpdate()
		{
			DoConversion();
		}

		void DoConversion()
		{
			string value = stringValue.Value;

			float output = 0;

			// Thousands separators are allowed, so "1,234.5" gives 1234.5. A string that fails to
			// parse leaves the float variable unchanged.
			if (float.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, NumberFormatInfo.InvariantInfo, out output))
			{
				floatVariable.Value = output;
			}
		}
	}
}
