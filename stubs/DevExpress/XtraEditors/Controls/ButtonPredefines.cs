// Stand-in for DevExpress ButtonPredefines: only the members this code calls.
namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ok, Plus, Minus, Redo, Undo, Delete, Separator, DropDown, Combo, Ellipsis, SpinUp, SpinDown, SpinLeft, SpinRight, Search, Clear }
}
