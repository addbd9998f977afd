// Stand-in for PlayMaker's action attributes and their enums (HutongGames.PlayMaker), written for this project's scripts.
using System;

namespace HutongGames.PlayMaker
{
    /// <summary>
    /// Only some of PlayMaker's action categories are here; the library's enum has many more.
    /// </summary>
    public enum ActionCategory
    {
        Application,
        AudioVideo,
        Controller,
        Convert,
        File,
        Transform
    }

    /// <summary>
    /// PlayMaker's UIHint has many more hints than Variable.
    /// </summary>
    public enum UIHint
    {
        Variable
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(ActionCategory category)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string text)
        {
        }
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
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HasFloatSliderAttribute : Attribute
    {
        public HasFloatSliderAttribute(float minValue, float maxValue)
        {
        }
    }
}
