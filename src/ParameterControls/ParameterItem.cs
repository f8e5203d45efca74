/*
 * Pairs a display name with a control type and keeps one parameterless template instance of it,
 * whose Tag supplies the item's Id, while Ucontrol builds a fresh instance bound to a given
 * Parameter on every call.
 */
using System;
using System.Windows.Forms;
using Diagnose;
using Base;

namespace ParameterControls
{
    class ParameterItem
    {
        /// <summary>
        /// Requires the template's Tag to be an IdBase, otherwise the cast yields null and reading
        /// strId throws.
        /// </summary>
        public string Id { get { return (_uControl.Tag as IdBase).strId; } }
        public String Name { get; set; }
        public Type Control { get; set; }
        public UserControl Ucontrol(Parameter pm)
        {
            return GenerateUserClass.ConstructUserClassWithParameter(Control, pm);
        }

        private UserControl _uControl;

        public ParameterItem(String name, Type control)
        {
            Control = control;
            Name = name;
            // Built once here, so the control type's parameterless constructor runs when the item
            // is created.
            _uControl = GenerateUserClass.ConstructUserClass(control);

        }

    }
}
