// Stand-in for DevComponents DotNetBar (DevComponents.DotNetBar): the e* enumerations, with the values the callers name.
namespace DevComponents.DotNetBar
{
    public enum eDotNetBarStyle { StyleManagerControlled, Office2007 }

    public enum eButtonColor { BlueOrb, OrangeWithBackground }

    public enum eColorSchemePart { None, PanelBackground, PanelBorder, PanelText }

    public enum eCornerType { Square }

    public enum eBorderType { None, SingleLine }

    public enum eStyleBorderType { None, Solid }
}
