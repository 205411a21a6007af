// Stand-in for Odin Inspector's attributes (Sirenix.OdinInspector): they only shape the editor's
// inspector. Button keeps its label, so a host can press the button as the inspector would.
using System;

namespace Sirenix.OdinInspector
{
    public enum ButtonSizes { Medium }

    public class ButtonAttribute : Attribute
    {
        public readonly string Name;
        public ButtonAttribute(string name, ButtonSizes buttonSize) => Name = name;
    }

    public class BoxGroupAttribute : Attribute
    {
        public BoxGroupAttribute(string group) { }
    }

    public class HorizontalGroupAttribute : Attribute
    {
        public HorizontalGroupAttribute(string group) { }
    }

    public class LabelTextAttribute : Attribute
    {
        public LabelTextAttribute(string text) { }
    }

    public class ReadOnlyAttribute : Attribute { }
    public class HideLabelAttribute : Attribute { }
    public class TableListAttribute : Attribute { }
}
