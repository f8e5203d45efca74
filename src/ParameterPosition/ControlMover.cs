/*
 * Makes a WinForms control movable and resizable with the mouse by attaching MouseDown, MouseUp
 * and MouseMove handlers. All state lives in local variables captured by those lambdas, so each
 * Init call gives its control its own independent state. While no button is held, MouseMove sorts
 * the pointer position into an edge zone and sets the cursor to match. Once the left button goes
 * down, that zone stays fixed: later moves resize the control, or drag the container when the
 * pointer is in no zone. The two shorter overloads only fill in defaults and forward to the full
 * one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ParameterPosition
{
    class ControlMover
    {
        /// <summary>
        /// Allows dragging on both axes and moves the control itself.
        /// </summary>
        public static void Init(Control control, bool resize = true, bool drag = true)
        {
            Init(control, Direction.Any, resize, drag);
        }

        public static void Init(Control control, Direction direction, bool resize = true, bool drag = true)
        {
            // Passing control twice means a drag moves the same control that receives the mouse
            // events.
            Init(control, control, direction, resize, drag);
        }

        public static void Init(Control control, Control container, Direction direction, bool resize = true, bool drag = true)
        {
            // These locals are captured by the lambdas below and switch off edge resizing and
            // whole-container moving independently of each other.
            var Resize = resize;
            var Drag = drag;
            // Dragging starts true and is set again on every press, so it reads false only between
            // a release and the next press.
            var Dragging = true;
            // Only a left-button press sets mMouseDown, so right or middle presses capture the
            // mouse without resizing or dragging.
            var mMouseDown = false;
            // mEdge is updated only while no button is down, so the zone found before a press
            // governs the whole gesture.
            var mEdge = EdgeEnum.None;
            // Edge band thickness in pixels; the top-left corner zone is four bands wide, which
            // makes it 16 by 16.
            var mWidth = 4;
            // Pointer position inside the control at the moment of the press, kept as the fixed
            // grab offset while dragging.
            var DragStart = Point.Empty;
            var mOutlineDrawn = false;
            control.MouseDown += (sender, e) =>
            {
                if (e.Button == MouseButtons.Left)
                {
                    mMouseDown = true;
                }
                Dragging = true;
                DragStart = new Point(e.X, e.Y);
                // Capturing keeps MouseMove and MouseUp arriving at this control even when the
                // pointer leaves it in mid-gesture.
                control.Capture = true;
            };

            control.MouseUp += (sender, e) =>
            {
                Dragging = false;
                control.Capture = false;
                mMouseDown = false;
            };

            control.MouseMove += (sender, e) =>
            {
                var ctlSender = (Control)sender;

                // Remembers whether the pointer was in an edge zone, so leaving a zone triggers
                // one Refresh rather than one per move.
                switch (mEdge)
                {
                    case EdgeEnum.TopLeft:
                        mOutlineDrawn = true;
                        break;
                    case EdgeEnum.Left:
                        mOutlineDrawn = true;
                        break;
                    case EdgeEnum.Right:
                        mOutlineDrawn = true;
                        break;
                    case EdgeEnum.Top:
                        mOutlineDrawn = true;
                        break;
                    case EdgeEnum.Bottom:
                        mOutlineDrawn = true;
                        break;
                    case EdgeEnum.None:
                        if (mOutlineDrawn)
                        {
                            ctlSender.Refresh();
                            mOutlineDrawn = false;
                        }
                        break;
                }

                if (mMouseDown)
                {
                    ctlSender.SuspendLayout();
                    switch (mEdge)
                    {
                        case EdgeEnum.TopLeft:
                            // TopLeft shifts the control by the pointer offset without changing
                            // its size, so it acts as a move handle: Left 50 with e.X 3 becomes
                            // 53.
                            if (Resize) ctlSender.SetBounds(ctlSender.Left + e.X, ctlSender.Top + e.Y,
                                                            ctlSender.Width, ctlSender.Height);
                            break;
                        case EdgeEnum.Left:
                            // Moves the left side by e.X and shrinks the width by the same amount,
                            // so the right edge stays put: Left 50, Width 100 and e.X -10 give
                            // Left 40 and Width 110, with the right edge still at 150.
                            if (Resize) ctlSender.SetBounds(ctlSender.Left + e.X, ctlSender.Top,
                                                            ctlSender.Width - e.X, ctlSender.Height);
                            break;
                        case EdgeEnum.Right:
                            // Width - (Width - e.X) reduces to e.X, so the right edge follows the
                            // pointer; Top and Bottom mirror Left and Right on the vertical axis.
                            if (Resize) ctlSender.SetBounds(ctlSender.Left, ctlSender.Top,
                                                            ctlSender.Width - (ctlSender.Width - e.X), ctlSender.Height);
                            break;
                        case EdgeEnum.Top:
                            if (Resize) ctlSender.SetBounds(ctlSender.Left, ctlSender.Top + e.Y,
                                                            ctlSender.Width, ctlSender.Height - e.Y);
                            break;
                        case EdgeEnum.Bottom:
                            if (Resize) ctlSender.SetBounds(ctlSender.Left, ctlSender.Top,
                                                            ctlSender.Width, ctlSender.Height - (ctlSender.Height - e.Y));
                            break;
                        case EdgeEnum.None:
                            if (Dragging && Drag)
                            {
                                // e.X is relative to the control, so e.X - DragStart.X is how far
                                // the pointer has moved from its grab point: DragStart.X 10, e.X
                                // 15 and Left 100 give 105. Math.Max keeps the value from going
                                // below 0.
                                if (direction != Direction.Vertical)
                                    container.Left = Math.Max(0, e.X + container.Left - DragStart.X);

                                // A Horizontal direction skips this vertical step, just as
                                // Vertical skips the horizontal one above.
                                if (direction != Direction.Horizontal)
                                    container.Top = Math.Max(0, e.Y + container.Top - DragStart.Y);
                            }
                            break;
                    }
                    ctlSender.ResumeLayout();
                }
                else
                {
                    // Zones are tested in order, so the corner wins where it overlaps Left and
                    // Top. For a control 100 wide, Right applies when e.X > 95, which is the last
                    // four pixels; Bottom uses the height the same way.
                    if (e.X <= mWidth * 4 && e.Y <= mWidth * 4)
                    {
                        ctlSender.Cursor = Cursors.SizeAll;
                        mEdge = EdgeEnum.TopLeft;
                    }
                    else if (e.X <= mWidth)
                    {
                        ctlSender.Cursor = Cursors.VSplit;
                        mEdge = EdgeEnum.Left;
                    }
                    else if (e.X > ctlSender.Width - (mWidth + 1))
                    {
                        ctlSender.Cursor = Cursors.VSplit;
                        mEdge = EdgeEnum.Right;
                    }
                    else if (e.Y <= mWidth)
                    {
                        ctlSender.Cursor = Cursors.HSplit;
                        mEdge = EdgeEnum.Top;
                    }
                    else if (e.Y > ctlSender.Height - (mWidth + 1))
                    {
                        ctlSender.Cursor = Cursors.HSplit;
                        mEdge = EdgeEnum.Bottom;
                    }
                    else
                    {
                        ctlSender.Cursor = Cursors.Default;
                        mEdge = EdgeEnum.None;
                    }
                }
            };
        }

        #region Nested type: Direction

        /// <summary>
        /// Limits which axes a drag may change; resizing ignores it.
        /// </summary>
        public enum Direction
        {
            Any,
            Horizontal,
            Vertical
        }

        #endregion

        #region Nested type: EdgeEnum

        /// <summary>
        /// Pointer zone found by MouseMove; None means a press drags instead of resizing.
        /// </summary>
        private enum EdgeEnum
        {
            None,
            Right,
            Left,
            Top,
            Bottom,
            TopLeft
        }

        #endregion
    }
}
