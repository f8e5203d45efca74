/*
 * Holds two shared lists on a designer component: coupled diagnostic parameters and data managers.
 * They are exposed through getter-only properties, but callers can still change the list contents.
 * ParameterValueFromTo pairs a source parameter opcode and index with a destination opcode and
 * index.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace InitDatabase
{
    public class GeneralParameterlist : Component
    {
        private List<Diagnose.Parameter> _CoupledParameterList = new List<Diagnose.Parameter>();
        public List<Diagnose.Parameter> CoupledParameterList
        {
            get { return _CoupledParameterList; }
        }

        private List<Base.DMBase> localDatamanagers = new List<Base.DMBase>();
        public List<Base.DMBase> Datamanagers
        {
            get { return localDatamanagers; }
        }

        #region Component initialization

        private System.ComponentModel.IContainer components;

        public GeneralParameterlist()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adding itself to the container makes this component get disposed together with that
        /// container.
        /// </summary>
        public GeneralParameterlist(IContainer container)
        {
            // Required for Windows.Forms Class Composition Designer support
            container.Add(this);


            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }

    /// <summary>
    /// Plain data holder with four settable properties and no checks on the opcodes or indexes.
    /// </summary>
    public class ParameterValueFromTo
    {
        public string OrgParamOpcode { get; set; }
        public int OrgParamIndex { get; set; }
        public string DestParamOpcode { get; set; }
        public int DestParamIndex { get; set; }
    }
}
