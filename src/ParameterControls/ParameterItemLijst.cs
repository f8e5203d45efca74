/*
 * Registers the available parameter controls under display names and lets callers look one up by
 * the Id carried in each control's Tag. Creating the registry builds one template control per
 * entry.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ParameterControls
{
    class ParameterItemLijst
    {
        /// <summary>
        /// Returns the live list itself, so changes made through it affect later lookups and the
        /// count.
        /// </summary>
        public List<ParameterItem> ParameterItemList { get { return LocalParameterItemList; } }
        public int ParameterItemCount { get { return LocalParameterItemList.Count; } }

        List<ParameterItem> LocalParameterItemList = new List<ParameterItem>();

        /// <summary>
        /// Each Add constructs a ParameterItem, which in turn instantiates its control type, so all
        /// 17 control constructors run here in this order.
        /// </summary>
        public ParameterItemLijst()
        {
            LocalParameterItemList.Add(new ParameterItem("DefaultControl", typeof(ParameterControl)));
            LocalParameterItemList.Add(new ParameterItem("DigitsControl", typeof(ParameterDigits)));
            LocalParameterItemList.Add(new ParameterItem("EditControl", typeof(ParameterEditControl)));
            LocalParameterItemList.Add(new ParameterItem("Gauge", typeof(ParameterGauge)));
            LocalParameterItemList.Add(new ParameterItem("AngleControl", typeof(ParameterAngle)));
            LocalParameterItemList.Add(new ParameterItem("Gearlever", typeof(ParameterGearLever)));
            LocalParameterItemList.Add(new ParameterItem("Graph", typeof(ParameterGraph)));
            LocalParameterItemList.Add(new ParameterItem("LeftdailGauge", typeof(ParameterLeftDailGauge)));
            LocalParameterItemList.Add(new ParameterItem("MultimeterGauge", typeof(ParameterMultimeterGauge)));
            LocalParameterItemList.Add(new ParameterItem("RoundControl", typeof(ParameterRoundControl)));
            LocalParameterItemList.Add(new ParameterItem("RectangleControl", typeof(ParameterRectangleControl)));
            LocalParameterItemList.Add(new ParameterItem("ParameterInfo", typeof(ParameterInfo)));
            LocalParameterItemList.Add(new ParameterItem("ParameterCheck", typeof(ParameterCheck)));
            LocalParameterItemList.Add(new ParameterItem("ParameterInGear", typeof(ParameterInGear)));
            LocalParameterItemList.Add(new ParameterItem("ParameterInDSG7Gear", typeof(ParameterInDSG7Gear)));
            LocalParameterItemList.Add(new ParameterItem("ParameterTree", typeof(ParameterTree)));
            LocalParameterItemList.Add(new ParameterItem("ParameterListReport", typeof(ParameterListReport)));


        }
        /// <summary>
        /// Linear search in registration order: the first item whose Id equals the argument wins if
        /// Ids repeat, and null is returned when none match. Every item checked before a match
        /// reads its Tag, so each must carry an IdBase.
        /// </summary>
        public ParameterItem GetParameterItemById(string Id)
        {
            return LocalParameterItemList.Find(pi => pi.Id == Id);

        }

    }
}
