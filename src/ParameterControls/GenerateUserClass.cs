/*
 * Creates user controls from a runtime Type by reflection, either with a parameterless constructor
 * or with one that takes a Parameter; the result is null when the created object is not a
 * UserControl.
 */
using System;
using System.Windows.Forms;
using Diagnose;

namespace ParameterControls
{
    public class GenerateUserClass
    {
        public static UserControl ConstructUserClass(Type t)
        {
            return Activator.CreateInstance(t) as UserControl;
        }
        /// <summary>
        /// Activator picks the constructor whose signature accepts pm, so t must declare one taking
        /// a Parameter.
        /// </summary>
        public static UserControl ConstructUserClassWithParameter(Type t, Parameter pm)
        {
            return Activator.CreateInstance(t, pm) as UserControl;
        }
    }
}
