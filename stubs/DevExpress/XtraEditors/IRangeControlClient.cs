// Stand-in for DevExpress IRangeControlClient: only the members this code calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace DevExpress.XtraEditors
{
    public interface IRangeControlClient
    {
        bool IsValidType(Type type);
        void UpdateHotInfo(RangeControlHitInfo hitInfo);
        void UpdatePressedInfo(RangeControlHitInfo hitInfo);
        void OnClick(RangeControlHitInfo hitInfo);
        bool IsValid { get; }
        string InvalidText { get; }
        object GetOptions();
        event ClientRangeChangedEventHandler RangeChanged;
        void OnRangeChanged(object rangeMinimum, object rangeMaximum);
        bool SupportOrientation(Orientation orientation);
        bool DrawRuler(RangeControlPaintEventArgs e);
        bool IsCustomRuler { get; }
        string RulerToString(int index);
        List<object> GetRuler(RulerInfoArgs e);
        object RulerDelta { get; }
        double NormalizedRulerDelta { get; }
        object GetValue(double normalizedValue);
        double GetNormalizedValue(object value);
        void DrawContent(RangeControlPaintEventArgs e);
        int RangeBoxTopIndent { get; }
        int RangeBoxBottomIndent { get; }
        void ValidateRange(NormalizedRangeInfo info);
        void OnResize();
        void Calculate(Rectangle contentRect);
        double ValidateScale(double newScale);
        void OnRangeControlChanged(IRangeControl rangeControl);
        string ValueToString(double normalizedValue);
    }
}
