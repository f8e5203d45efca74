/*
 * Draws a round indicator button for a Diagnose.Parameter, keeps it square, and runs the
 * parameter's Lua script when it is clicked. Init subscribes to the parameter's events, and
 * ParameterComponentChange hands over the layout component whose ControlId matches this control's
 * Id; updateParam then copies size, position and colors from it. Red, Green and Yellow status
 * flags, or boolean input edges when a script is set, drive roundColor, lightSource and the text
 * colors. Painting is split in two: OnPaintBackground caches the disc, rim and text in
 * backgroundImg and rebuilds them only when requiresRedraw is set, while OnPaint draws the gloss
 * overlay on every paint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Diagnose;
using Base;
using System.Xml.Serialization;
using System.Timers;
using System.Xml.Schema;

namespace ParameterControls
{
	public class ParameterRoundControl : System.Windows.Forms.UserControl
	{

        /// <summary>
        /// Built from a constant Guid, so every instance carries the same Id. The control accepts a
        /// ParameterComponentChange only when the component's ControlId equals this strId.
        /// </summary>
        public readonly IdBase Id = new IdBase(new Guid("4A317102-A6E5-4E03-8813-40DA6CA64A17"));

		private System.ComponentModel.IContainer components;

        
		/// <summary>
		/// Brush for the value text. It is rebuilt by the ForeColor setter and created lazily in
		/// updateParam and OnPaintBackground.
		/// </summary>
		private System.Drawing.Brush ForeColorBrush = null;
     

		// #################################################################
		// ## Control properties, used for resizing.
		// #################################################################
		private Int32 oldWidth;


		private Int32 oldHeight;


		/// <summary>
		/// Inset of the disc from the control edge. It starts at 1 and is recomputed on resize as
		/// ((Width / 100) + 1) * 2.
		/// </summary>
		private Int32 x;


		private Int32 y;


		/// <summary>
		/// Drawable disc size: control size minus twice the inset.
		/// </summary>
		private Int32 width;


		private Int32 height;


		private Int32 controlTag;


		private System.Drawing.Image logo;


		private System.Drawing.Image backgroundImg;


		/// <summary>
		/// Target rectangle for drawing the cached backgroundImg. It is set whenever that bitmap is
		/// rebuilt.
		/// </summary>
		private Rectangle rectImg;


		/// <summary>
		/// Set by any property that changes the cached background; OnPaintBackground rebuilds
		/// backgroundImg while it is true and then clears it.
		/// </summary>
		private bool requiresRedraw = false;


		private Color roundColor = System.Drawing.Color.Transparent;


		private System.Drawing.Brush backGroundBrush = new SolidBrush(System.Drawing.Color.FromArgb(255, System.Drawing.Color.Transparent));


		private System.Drawing.Color rimColor = System.Drawing.Color.SlateGray;


		/// <summary>
		/// Semi-transparent (alpha 100) brush for the wide soft rim pen; the RimColor setter
		/// rebuilds it.
		/// </summary>
		private System.Drawing.Brush RimColorBrush = new SolidBrush(System.Drawing.Color.FromArgb(100, System.Drawing.Color.SlateGray));

		/// <summary>
		/// Color of the inner ring drawn just inside the rim. Script handlers switch it to signal a
		/// pressed or released state.
		/// </summary>
		private System.Drawing.Color ButtonRimColor = System.Drawing.Color.Gainsboro;


		private string valueText = "O";


		/// <summary>
		/// Alpha of the white gloss highlight, kept in the range 0 to 220; Glossiness exposes it as
		/// 0 to 100.
		/// </summary>
		private float glossinessAlpha = 25f;


		private bool showBackground = true;


		private bool showValuetext = true;

		private Lightsource lightSource;


		private Diagnose.Parameter _parameter;


		public Diagnose.ParameterComponent pc;


		/// <summary>
		/// Previous boolean input value. A true-to-false change triggers the script in
		/// _parameter_CurrentBlnValueChanged.
		/// </summary>
		private bool LastInValue = false;


		private bool expertMode = false;


		/// <summary>
		/// Gloss brush, recreated on each DrawGloss call and disposed in Dispose.
		/// </summary>
		private System.Drawing.Drawing2D.LinearGradientBrush gradientBrush = null;

		#region "Constructor, Init..."

		public ParameterRoundControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// InitControl runs after InitializeComponent, so the style flags and Resize
			// subscription apply to the fully created control.
			InitControl();

		}


		public ParameterRoundControl(Diagnose.Parameter pm)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			InitControl();
			// Init needs the control's Id, which is ready once the field initializers have run.
			Init(pm);
		}

        [Category("LayOut")]
        [Description("ControlTag")]
        public int ControlTag
        {
            get
            {
                return controlTag;
            }
            set
            {
                controlTag = value;
            }
        }

		/// <summary>
		/// Diverts any assigned image into logo and keeps the base background empty, so the base
		/// class never paints it. The getter always reports null.
		/// </summary>
		public override System.Drawing.Image BackgroundImage
		{
			get
			{
                return null;
			}
			set
			{
				logo = value;
				base.BackgroundImage = null;
				this.requiresRedraw = true;
				this.Invalidate();
			}
		}

        [Category("LayOut")]
        [Description("RoundColor")]
        public Color RoundColor
        {
            get
            {
                return roundColor;
            }
            set
            {
                roundColor = value;
                if (backGroundBrush != null)
                {
                    backGroundBrush.Dispose();
                }
                // The disc is always filled opaque (alpha 255) with the chosen color.
                backGroundBrush = new SolidBrush(System.Drawing.Color.FromArgb(255, roundColor));
                this.requiresRedraw = true;
                this.Invalidate();
            }
        }

        [Category("LayOut")]
        [Description("RimColor")]
        public Color RimColor
        {
            get
            {
                return rimColor;
            }
            set
            {
                rimColor = value;
                if (RimColorBrush != null)
                {
                    RimColorBrush.Dispose();
                }
                // The rim brush uses alpha 100 whatever the alpha of the given color.
                RimColorBrush = new SolidBrush(System.Drawing.Color.FromArgb(100, rimColor));
                this.requiresRedraw = true;
                this.Invalidate();
            }
        }

        [Category("LayOut")]
        [DefaultValue("O")]
        [Description("Text")]
        public string ValueText
        {
            get
            {
                return valueText;
            }
            set
            {
                valueText = value;
                this.requiresRedraw = true;
                this.Invalidate();
            }
        }

        [Category("LayOut")]
        [DefaultValue(true)]
        [Description("Show Valuetext")]
        public bool ShowValuetext
        {
            get
            {
                return showValuetext;
            }
            set
            {
                showValuetext = value;
                this.requiresRedraw = true;
                this.Invalidate();
            }
        }

        [Category("LayOut")]
        [DefaultValue(72)]
		[Description("Glossiness strength. Range: 0-100")]
		public float Glossiness
		{
			get
			{
				// Converts the 0–220 alpha back to the 0–100 scale: an alpha of 110 reads as 50,
				// and the initial 25 reads as about 11.4.
				return glossinessAlpha * 100.0f / 220.0f;
			}
			set
			{
				float v = value;
				// Values above 100 become 100, and any value below 0 becomes 0. The stored alpha
				// is then value * 2.2, so 50 gives 110.
				if (value > 100f)
				{
					value = 100f;
				}
				if (v < 0f)
				{
					value = 0f;
				}
				glossinessAlpha = (value * 220.0f / 100.0f);
				this.requiresRedraw = true;
				this.Invalidate();
				// Refresh paints at once, in addition to the queued Invalidate.
				this.Refresh();
			}
		}


        [Category("Scale")]
        [DefaultValue(true)]
        [Description("Show default background")]
        public bool ShowBackground
        {
            get
            {
                return showBackground;
            }
            set
            {
                showBackground = value;
                this.requiresRedraw = true;
                this.Invalidate();
            }
        }


        [Category("Scale")]
        [DefaultValue(Lightsource.high)]
        [Description("Direction the light is coming from")]
        public Lightsource LightSource
        {
            get
            {
                return lightSource;
            }
            set
            {
                // Only changes the gloss direction. DrawGloss reads it on the next OnPaint.
                lightSource = value;
                this.requiresRedraw = true;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Does nothing on null. Otherwise it subscribes to the parameter's events and asks it to
        /// update the component for this Id.
        /// </summary>
        public void Init(Diagnose.Parameter SelectedParameter)
        {

            if (SelectedParameter != null)
            {
                this._parameter = SelectedParameter;
                this._parameter.ParameterComponentChange += _parameter_ParameterComponentChange;
                // This call comes after the ParameterComponentChange subscription, so a change
                // event it raises already reaches this control.
                this._parameter.UpdateParameterComponent(this.Id.strId);
                this._parameter.CurrentBlnValueChanged += _parameter_CurrentBlnValueChanged;
                this._parameter.ModeChange += _parameter_ModeChange;
            }
        }

		#endregion
        
        //#######################################################
        // delegate EventHandlers 
        //#######################################################

        void _parameter_ModeChange(object sender, EventArgs e)
        {
            // The mode arrives as the sender, cast to bool. In expert mode a ParameterPopupMenu is
            // attached once and kept for later mode changes.
            expertMode = (bool)sender;
            if (expertMode)
            {
                if (this.ContextMenu == null)
                {
                    ParameterPopupMenu ppm = new ParameterPopupMenu(_parameter, this.Id.strId);
                    this.ContextMenu = ppm.PmMenu;
                }
            }
        }

        void _parameter_ParameterComponentChange(object sender, EventArgs e)
        {
            // A sender that is not a ParameterComponent only refreshes the status color. A
            // component whose ControlId differs from this Id is ignored.
            Diagnose.ParameterComponent pc = sender as Diagnose.ParameterComponent;
            if (pc != null)
            {
                if (pc.ControlId == this.Id.strId)
                {
                    this.pc = pc;
                    updateParam(this.pc);
                    // With a script configured the disc keeps ControlScaleColor, so status flags
                    // no longer recolor it. Without one, SetColor applies the status colors.
                    if (this.pc.ScriptFileName != "")
                    {
                        this.RoundColor = pc.ControlScaleColor;
                        if (backGroundBrush != null)
                        {
                            backGroundBrush.Dispose();
                        }
                        backGroundBrush = new SolidBrush(System.Drawing.Color.FromArgb(255, roundColor));
                    }
                    else
                    {
                        SetColor();
                    }
                }
            }
            else
            {
                SetColor();
            }
        }

        void _parameter_CurrentBlnValueChanged(object sender, EventArgs e)
        {
            if (this.pc != null)
            {
                // Without a script, value changes only recolor the disc from the status flags.
                if (this.pc.ScriptFileName == "")
                {
                    SetColor();
                }
                else
                {

                    // Only boolean LabJack inputs are handled here. A true input shows the raised
                    // state in ControlScaleNumbersColor, and a false input shows the pressed state
                    // in ControlPostRangeColor.
                    if (_parameter.IsLabjack && _parameter.In)
                    {
                        if (_parameter.blnValue)
                        {
                            lightSource = Lightsource.high;
                            ButtonRimColor = pc.ControlScaleNumbersColor;
                            ForeColor = pc.ControlScaleNumbersColor;
                        }
                        else
                        {
                            lightSource = Lightsource.low;
                            ButtonRimColor = pc.ControlPostRangeColor;
                            ForeColor = pc.ControlPostRangeColor;
                            // Runs the script on a falling edge only. For example, a value
                            // sequence true, false runs it once at the false, and a repeated false
                            // does not run it again.
                            if (LastInValue)
                            {
                                _parameter.ExecuteLuaScript(pc.ScriptFileName, (LuaArgs)(object)e);

                            }


                        }
                        // Records the input for the next edge check.
                        LastInValue = _parameter.blnValue;

                    }

                }
            }
            else
            {
                SetColor();
            }
        }

		//#######################################################
		// init und update functions
		//#######################################################

        private void InitControl()
        {
            // Tag exposes the Id object to code that finds controls by Tag.
            this.Tag = (Object)Id;

            this.ResizeRedraw = true;

            x = 1;
            y = 1;
            width = this.Width - (x * 2);
            height = this.Height - (y * 2);

            // User-painted, double-buffered and able to show a transparent BackColor, so the round
            // shape shows the parent around it.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.BackColor = System.Drawing.Color.Transparent;

            this.Resize += ParameterRoundControl_Resize;

        }

        private void playSimpleSound()
        {
            // Plays a fixed wave file from the Windows media folder.
            System.Media.SoundPlayer simpleSound = new System.Media.SoundPlayer(@"c:\Windows\Media\chimes.wav");
            simpleSound.Play();
        }

        public void onePing()
        {
            // Plays the system beep; the click handler calls it before running a script.
            System.Media.SystemSounds.Beep.Play();
        }

        private void updateParam(Diagnose.ParameterComponent pc)
        {
            if (pc != null)
            {
                // Boolean parameters show the component's Name as their text and take the
                // component's gloss strength, with light from above.
                if (pc.idUnit == "boolean")
                {
                    valueText = "";
                    glossinessAlpha = pc.GlossinessAlpha;
                    lightSource = Lightsource.high;
                    valueText = pc.Name;
                }

                // When the size changes this raises Resize, which squares the control and
                // recomputes x and y before width and height are derived here.
                this.Width = pc.ControlSize;
                this.Height = pc.ControlSize;
                width = this.Width - (x * 2);
                height = this.Height - (y * 2);
                // Top is read from pc.X and Left from pc.Y; ParameterRoundControl_MouseUp writes
                // them back in the same pairing.
                this.Top = pc.X;
                this.Left = pc.Y;
                BackColor = System.Drawing.Color.Transparent;
                // These go through the property setters, which rebuild brushes and set
                // requiresRedraw.
                RimColor = pc.ControlRimColor;
                ShowBackground = pc.ControlDefaultScale;
                ForeColor = pc.ControlScaleNumbersColor;
                if (ForeColorBrush == null)
                {
                    ForeColorBrush = new SolidBrush(this.ForeColor);
                }
                // With a script, the disc color is fixed to ControlScaleColor. The field is
                // written directly, so no extra invalidate happens until the one below.
                if (pc.ScriptFileName != "")
                {
                    roundColor = pc.ControlScaleColor;
                    if (backGroundBrush != null)
                    {
                        backGroundBrush.Dispose();
                    }
                    backGroundBrush = new SolidBrush(System.Drawing.Color.FromArgb(255, roundColor));
                }
                ShowValuetext = pc.ControlShowdigits;

                this.Invalidate();
            }
        }
        
		//#######################################################
		// EventHandlers 
		//#######################################################


		private void ParameterRoundControl_Resize(object sender, EventArgs e)
		{
			// Enforces a minimum width of 30 pixels.
			if (this.Width < 30)
			{
				this.Width = 30;
			}
			// The side that changed is copied to the other and recorded, so the control stays
			// square; for example, dragging the width to 150 sets the height to 150.
			if (oldWidth != this.Width)
			{
				this.Height = this.Width;
				oldHeight = this.Width;
			}
			if (oldHeight != this.Height)
			{
				this.Width = this.Height;
				oldWidth = this.Width;
			}
			// Inset grows 2 pixels per full 100 pixels of width. For a width of 150: x = ((150 /
			// 100) + 1) * 2 = 4, and the disc is 150 - 8 = 142 pixels.
			y = ((this.Width / 100) + 1) * 2;
			x = ((this.Width / 100) + 1) * 2;
			width = this.Width - (x * 2);
			height = this.Height - (y * 2);
			// Forces the cached background to be rebuilt at the new size.
			requiresRedraw = true;

		}


		/// <summary>
		/// Picks the disc color from the parameter's status flags. The component's colors are used
		/// when a component is assigned, plain red, green and yellow otherwise.
		/// </summary>
		private void SetColor()
		{
			Color temp = roundColor;
			if (_parameter != null)
			{
				if (pc != null)
				{
					// The checks run in order Red, Green, Yellow, so when several flags are set
					// the later one wins: Red with Yellow gives the yellow color.
					if (_parameter.Red)
					{
						roundColor = pc.ControlPostRangeColor;
					}
					if (_parameter.Green)
					{
						roundColor = pc.ControlScaleColor;
					}
					if (_parameter.Yellow)
					{
						roundColor = pc.ControlPreRangeColor;
					}
				}
				else
				{
					if (_parameter.Red)
					{
						roundColor = System.Drawing.Color.Red;
					}
					if (_parameter.Green)
					{
						roundColor = System.Drawing.Color.Green;
					}
					if (_parameter.Yellow)
					{
						roundColor = System.Drawing.Color.Yellow;
					}
				}

			}
			// The brush is rebuilt and a repaint requested only when the color actually changed.
			if (roundColor != temp)
			{
				if (backGroundBrush != null)
				{
					backGroundBrush.Dispose();
				}
				backGroundBrush = new SolidBrush(System.Drawing.Color.FromArgb(255, roundColor));
				requiresRedraw = true;
				this.Invalidate();
			}
		}


		private void DrawGloss(Graphics g)
		{
			// Default gloss area: an ellipse inset 10% from the left and 7% from the top, 80% wide
			// and 70% high.
			RectangleF tempRectangle = new RectangleF(x + ((float)width * 0.10f), y + ((float)height * 0.07f), ((float)width * 0.8f), ((float)height * 0.7f));
			if (gradientBrush != null)
			{
				gradientBrush.Dispose();
			}
			gradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(tempRectangle, System.Drawing.Color.FromArgb((int)glossinessAlpha, System.Drawing.Color.White), System.Drawing.Color.Transparent, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
			// High light fades white to transparent downwards over the upper ellipse. Low reverses
			// the fade over a larger ellipse. Left and right fade horizontally, and center fades
			// along the backward diagonal.
			switch (lightSource)
			{
				case Lightsource.high:
					tempRectangle = new RectangleF(x + ((float)width * 0.10f), y + ((float)height * 0.07f), ((float)width * 0.8f), ((float)height * 0.7f));
					if (gradientBrush != null)
					{
						gradientBrush.Dispose();
					}
					gradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(tempRectangle, System.Drawing.Color.FromArgb((int)glossinessAlpha, System.Drawing.Color.White), System.Drawing.Color.Transparent, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
					g.FillEllipse(gradientBrush,tempRectangle);
					break;
				case Lightsource.low:
					tempRectangle = new RectangleF(x + ((float)width * 0.10f), y + ((float)height * 0.1f), ((float)width * 0.8f), ((float)height * 0.8f));
					if (gradientBrush != null)
					{
						gradientBrush.Dispose();
					}
					gradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(tempRectangle, System.Drawing.Color.Transparent, System.Drawing.Color.FromArgb((int)glossinessAlpha, System.Drawing.Color.White), System.Drawing.Drawing2D.LinearGradientMode.Vertical);
					g.FillEllipse(gradientBrush,tempRectangle);
					break;
				case Lightsource.left:
					tempRectangle = new RectangleF(x + ((float)width * 0.10f), y + ((float)height * 0.1f), ((float)width * 0.8f), ((float)height * 0.8f));
					if (gradientBrush != null)
					{
						gradientBrush.Dispose();
					}
					gradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(tempRectangle, System.Drawing.Color.FromArgb((int)glossinessAlpha, System.Drawing.Color.White), System.Drawing.Color.Transparent, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
					g.FillEllipse(gradientBrush, tempRectangle);
					break;
				case Lightsource.right:
					tempRectangle = new RectangleF(x + ((float)width * 0.10f), y + ((float)height * 0.1f), ((float)width * 0.8f), ((float)height * 0.8f));
					if (gradientBrush != null)
					{
						gradientBrush.Dispose();
					}
					gradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(tempRectangle, System.Drawing.Color.Transparent, System.Drawing.Color.FromArgb((int)glossinessAlpha, System.Drawing.Color.White), System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
					g.FillEllipse(gradientBrush, tempRectangle);
					break;
				case Lightsource.center:
					tempRectangle = new RectangleF(x + ((float)width * 0.10f), y + ((float)height * 0.1f), ((float)width * 0.8f), ((float)height * 0.8f));
					if (gradientBrush != null)
					{
						gradientBrush.Dispose();
					}
					gradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(tempRectangle, System.Drawing.Color.FromArgb((int)glossinessAlpha, System.Drawing.Color.White), System.Drawing.Color.Transparent, System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal);
					g.FillEllipse(gradientBrush, tempRectangle);
					break;
			}
		}


		/// <summary>
		/// In expert mode a mouse release stores the current position and size in the component.
		/// The component is saved only when it has a DmObject.
		/// </summary>
		private void ParameterRoundControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (_parameter != null && pc != null && _parameter.ExpertMode)
			{
				pc.X = this.Top;
				pc.Y = this.Left;
				pc.ControlSize = this.Width;
				if (pc.DmObject != null)
					pc.Save();
			}
		}


		/// <summary>
		/// Shows a pressed (low) or raised (high) gloss. Only the gloss overlay changes, so the
		/// cached background is not marked for redraw.
		/// </summary>
		public void Press(bool dwn)
		{
			if (dwn)
			{
				lightSource = Lightsource.low;
			}
			else
			{
				lightSource = Lightsource.high;
			}
			this.Invalidate();
		}


		private void ParameterRoundControl_MouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (_parameter != null)
			{
				// Only non-input boolean parameters toggle their value on click.
				if (_parameter.idUnit == "boolean" && !_parameter.In)
				{
					_parameter.blnValue = !_parameter.blnValue;
				}

			}

			if (pc != null)
			{

				if (pc.ScriptFileName != "")
				{
					// Outside expert mode any click runs the script. In expert mode only a click
					// with Ctrl alone held does.
					if (_parameter.ExpertMode == false || ((System.Windows.Forms.Control.ModifierKeys == Keys.Control) && _parameter.ExpertMode))
					{
						// Path and name are concatenated, then split on commas. The first piece is
						// the script and up to four further pieces become Arg1 to Arg4. For
						// example, "scripts\" + "run.lua,a,b" runs "scripts\run.lua" with Arg1 "a"
						// and Arg2 "b".
						string arg = pc.ScriptFilePath + pc.ScriptFileName;
						lightSource = Lightsource.low;
						ButtonRimColor = pc.ControlPostRangeColor;
						ForeColor = pc.ControlPostRangeColor;
						// The button is shown pressed and a beep sounds before the script runs. It
						// is shown raised again afterwards.
						onePing();
						LuaArgs luaA = new LuaArgs();
						string[] splitted = arg.Split(new char[] { ',' });
						if (splitted.Length > 1)
						{
							for (int i = 1; i < splitted.Length; i++)
							{
								switch (i)
								{
									case 1:
										luaA.Arg1 = splitted[1];
										break;

									case 2:
										luaA.Arg2 = splitted[2];
										break;

									case 3:
										luaA.Arg3 = splitted[3];
										break;

									case 4:
										luaA.Arg4 = splitted[4];
										break;
								}
							}
						}

						_parameter.ExecuteLuaScript(splitted[0], luaA);
						lightSource = Lightsource.high;
						ButtonRimColor = pc.ControlScaleNumbersColor;
						// After the script, the text color reflects the boolean value:
						// ControlPostRangeColor when true, ControlScaleNumbersColor when false.
						if (_parameter.blnValue)
						{
							ForeColor = pc.ControlPostRangeColor;
						}
						else
						{
							ForeColor = pc.ControlScaleNumbersColor;
						}
					}
				}
			}
		}

		/// <summary>
		/// catch the key to open the Helpfile (bool)
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="keyData"></param>
		/// <returns></returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Only for boolean parameters: F1 and F2 open two different help files at the "Led"
			// keyword. Returning true marks the key as handled.
			if (_parameter != null && _parameter.idUnit == "boolean")
			{
				if (keyData == Keys.F1)
				{
					System.Windows.Forms.HelpNavigator navigator = System.Windows.Forms.HelpNavigator.KeywordIndex;
					Help.ShowHelp(this, "Transvision.chm", navigator, "Led");
					return true;
				}
				else if (keyData == Keys.F2)
				{
					System.Windows.Forms.HelpNavigator navigator = System.Windows.Forms.HelpNavigator.KeywordIndex;
					Help.ShowHelp(this, "AlrevexComponents.chm", navigator, "Led");
					return true;
				}
			}
			// All other keys, and all keys for non-boolean parameters, go through normal
			// processing.
			return base.ProcessCmdKey(ref msg, keyData);
		}


		public override System.Drawing.Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
				if (ForeColorBrush != null)
				{
					ForeColorBrush.Dispose();
				}
				// Rebuilds the text brush so the cached background is redrawn in the new color.
				ForeColorBrush = new SolidBrush(base.ForeColor);
				requiresRedraw = true;
				this.Invalidate();
			}
		}


		/// <summary>
		/// The gloss is rendered into a temporary bitmap of control size on every paint, then drawn
		/// over the cached background. Both the bitmap and its Graphics are disposed at the end of
		/// the paint.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			using (Image buttonOverlay = new Bitmap(this.Width, this.Height))
			{
			using (Graphics bufferedGraphics = Graphics.FromImage(buttonOverlay))
			{
			bufferedGraphics.SmoothingMode = SmoothingMode.AntiAlias;
			DrawGloss(bufferedGraphics);
			}

			e.Graphics.DrawImage(buttonOverlay, 0, 0);
			}
		}


		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaintBackground(e);
			e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

			// Rebuilds the cached bitmap only on the first paint or after a change that set
			// requiresRedraw. Otherwise the old image is reused.
			if (backgroundImg == null || requiresRedraw)
			{
				if (backgroundImg != null)
				{
					backgroundImg.Dispose();
				}
				backgroundImg = new Bitmap(this.Width, this.Height);
				Graphics bufferedGraphics = Graphics.FromImage(backgroundImg);
				bufferedGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

				width = this.Width - (x * 2);
				height = this.Height - (y * 2);

				rectImg = new Rectangle(x, y, width, height);

				if (showBackground)
				{
					// Only reached if the brush was cleared. This fallback uses alpha 120, unlike
					// the opaque brush the setters build.
					if (backGroundBrush == null)
					{
						backGroundBrush = new SolidBrush(System.Drawing.Color.FromArgb(120, roundColor));
					}
					bufferedGraphics.FillEllipse(backGroundBrush, x, y, width, height);
				}
				if (RimColorBrush == null)
				{
					RimColorBrush = new SolidBrush(System.Drawing.Color.FromArgb(100, rimColor));
				}
				// Soft rim: a semi-transparent pen 3% of the disc width thick, overlaid by a
				// one-pixel rim line.
				Pen blurPen = new Pen(RimColorBrush, (float)(width * 0.03));
				bufferedGraphics.DrawEllipse(blurPen, rectImg);

				Pen scalePen = new Pen(rimColor);
				bufferedGraphics.DrawEllipse(scalePen, x, y, width, height);
		
				// Inner ring pen width uses integer division, so a width of 150 gives a 3-pixel
				// pen. The ring is inset by 3% of the control width (4 pixels at 150).
				Pen buttonPen = new Pen(System.Drawing.Color.FromArgb(190, ButtonRimColor), (float)(this.Width / 40));
				Pen connectionPen = new Pen(System.Drawing.Color.FromArgb(250, System.Drawing.Color.Black), (float)(this.Width / 200));
				int rim_center_offset = (int)(this.Width * 0.03f);
				Rectangle inner_rect = new Rectangle(rectImg.X + rim_center_offset, rectImg.Y + rim_center_offset, rectImg.Width - (rim_center_offset * 2), rectImg.Height - (rim_center_offset * 2));
				bufferedGraphics.DrawArc(buttonPen, inner_rect, (float)(0f), (float)(360f));
				if (showValuetext)
				{
					StringFormat format1 = new System.Drawing.StringFormat();
					string sz = valueText.Trim();
					int nLength = sz.Length;
					// Font size is the disc width divided by the text length, with a minimum
					// divisor of 2. A 142-pixel disc showing "O" gets size 71, while "ABCD" gets
					// 35.
					if (nLength <= 1)
					{
						nLength = nLength + 1;
					}
					Font font1 = new Font(this.Font.FontFamily, (width / nLength), this.Font.Style);
					System.Drawing.SizeF size = bufferedGraphics.MeasureString(sz, font1);
					// Centers the measured text in the disc, shifted by the ring inset.
					float textX = (width / 2) - (size.Width / 2) + rim_center_offset;
					float textY = (height / 2) - (size.Height / 2) + rim_center_offset;
					if (ForeColorBrush == null)
					{
						ForeColorBrush = new SolidBrush(this.ForeColor);
					}
					StringFormat format = new StringFormat(StringFormatFlags.NoClip);
					format.Alignment = StringAlignment.Near;
					bufferedGraphics.SetClip(new Rectangle(0, 0, width, height));
					// This clip replaces the one set just above, so text is clipped to the inner
					// ring rectangle.
					bufferedGraphics.SetClip(inner_rect);
					bufferedGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

					bufferedGraphics.DrawString(sz, font1, ForeColorBrush, textX, textY, format);
				}

				// The cache is now current until the next change sets the flag again.
				requiresRedraw = false;
			}
			// The cached bitmap, which has the full control size, is drawn scaled into rectImg.
			e.Graphics.DrawImage(backgroundImg, rectImg);
		}


		protected override System.Windows.Forms.CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
                // WS_EX_TRANSPARENT lets the parent's content paint before this control, so only
                // the drawn ellipse covers it.
                cp.ExStyle = cp.ExStyle | 0x20; // WS_EX_TRANSPARENT
				return cp;
			}
		}

        /// <summary>
        /// Runs the component's script with the same comma-split arguments as the click handler,
        /// but without changing the button's look or sound.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (pc != null && pc.ScriptFileName != "")
            {
                string arg = pc.ScriptFilePath + pc.ScriptFileName;
                LuaArgs luaA = new LuaArgs();
                string[] splitted = arg.Split(new char[] { ',' });
                if (splitted.Length > 1)
                {
                    for (int i = 1; i < splitted.Length; i++)
                    {
                        switch (i)
                        {
                            case 1:
                                luaA.Arg1 = splitted[1];
                                break;

                            case 2:
                                luaA.Arg2 = splitted[2];
                                break;

                            case 3:
                                luaA.Arg3 = splitted[3];
                                break;

                            case 4:
                                luaA.Arg4 = splitted[4];
                                break;
                        }
                    }
                }

                _parameter.ExecuteLuaScript(splitted[0], luaA);

            }
        }

		protected override void Dispose(bool disposing)
		{
			// Brushes and the cached bitmap are released inside the same check as components,
			// together with them.
			if (disposing && (components != null))
			{
				components.Dispose();
				if (backgroundImg != null)
				{
					backgroundImg.Dispose();
				}
				if (backGroundBrush != null)
				{
					backGroundBrush.Dispose();
				}
				if (RimColorBrush != null)
				{
					RimColorBrush.Dispose();
				}
				if (ForeColorBrush != null)
				{
					ForeColorBrush.Dispose();
				}
				if (gradientBrush != null)
				{
					gradientBrush.Dispose();
				}

			}
			base.Dispose(disposing);
		}

		#region Designer generated code
		/// <summary>
		/// Wires the click and mouse-up handlers; the Resize handler is added in InitControl.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ParameterRoundControl";
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(ParameterRoundControl_MouseClick);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(ParameterRoundControl_MouseUp);
            this.ResumeLayout(false);


		}
		#endregion
	}
}
