// Stand-in for PlayMaker's action attributes and their enums (HutongGames.PlayMaker), written for this project's scripts.
using System;

namespace HutongGames.PlayMaker
{
    public enum ActionCategory
    {
        Application,
        AudioVideo,
        Controller,
        Convert,
        File,
        Transform
    }

    public enum UIHint
    {
        None,
        Variable
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(ActionCategory category)
        {
            Category = category;
        }

        public ActionCategory Category { get; private set; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RequiredFieldAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class UIHintAttribute : Attribute
    {
        public UIHintAttribute(UIHint hint)
        {
            Hint = hint;
        }

        public UIHint Hint { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HasFloatSliderAttribute : Attribute
    {
        public HasFloatSliderAttribute(float minValue, float maxValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public float MinValue { get; private set; }

        public float MaxValue { get; private set; }
    }
}
