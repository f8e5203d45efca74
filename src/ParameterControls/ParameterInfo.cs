using System;
using System.Drawing;
using System.Windows.Forms;
using Diagnose;

namespace ParameterControls
{
    /// <summary>
    /// Shows the texts written to a parameter: each time the parameter reports a change
    /// (ChangeTrue), its strValue is appended as a new line.
    /// </summary>
    public class ParameterInfo : UserControl
    {
        public readonly Base.IdBase Id = new Base.IdBase(new Guid("A83C5E12-7F4D-4B06-9E2A-3D8B1C6F5E97"));
        private Parameter _parameter;
        public ParameterComponent pc;
        private RichTextBox rchTxtBxInfo;

        #region Constructors
        public ParameterInfo()
        {
            InitializeComponent();
            this.Tag = Id;
        }

        public ParameterInfo(Parameter pm)
        {
            InitializeComponent();
            this.Tag = Id;
            init(pm);
        }
        #endregion

        /// <summary>
        /// Binds the control to the parameter; its texts appear from then on.
        /// </summary>
        public void init(Parameter SelectedParameter)
        {
            if (SelectedParameter != null)
            {
                _parameter = SelectedParameter;
                _parameter.ParameterComponentChange += new EventHandler(_parameter_ParameterComponentChange);
                _parameter.ChangeTrue += new EventHandler(_parameter_ChangeTrue);
                _parameter.UpdateParameterComponent(Id.strId);
            }
        }

        void _parameter_ChangeTrue(object sender, EventArgs e)
        {
            rchTxtBxInfo.AppendText(_parameter.strValue + "\r\n");
        }

        void _parameter_ParameterComponentChange(object sender, EventArgs e)
        {
            ParameterComponent pCompt = sender as ParameterComponent;
            if (pCompt != null && pCompt.ControlId == this.Id.strId)
            {
                pc = pCompt;
                // pc.X holds Top and pc.Y holds Left, as in the other graphic components.
                this.Top = pc.X;
                this.Left = pc.Y;
                this.Width = pc.ControlSize;
            }
        }

        private void InitializeComponent()
        {
            this.rchTxtBxInfo = new RichTextBox();
            this.SuspendLayout();
            this.rchTxtBxInfo.Dock = DockStyle.Fill;
            this.rchTxtBxInfo.Name = "rchTxtBxInfo";
            this.rchTxtBxInfo.ReadOnly = true;
            this.Controls.Add(this.rchTxtBxInfo);
            this.Name = "ParameterInfo";
            this.Size = new Size(400, 300);
            this.ResumeLayout(false);
        }
    }
}
