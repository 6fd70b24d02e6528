/*
 * Draws one conference unit as a fixed 64 by 44 rounded box on a Canvas and lets the mouse drag it
 * when its DragBehavior allows. The position setters write Canvas.Left and Canvas.Top, so changing
 * the stored coordinates also moves the element. The MicState and IsSelected setters invalidate
 * the visual, so OnRender redraws the fill and the frame. A drag runs in three steps: a press
 * records the grab point and captures the mouse, each move repositions the unit while it holds
 * capture, and the release frees capture and passes the unit to the savePosition callback.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CustomControlLibrary
{
    /// <summary>
    /// Whether a unit may be moved with the mouse.
    /// </summary>
    public class DragBehavior
    {
        public bool CanBeDragged { get; set; }
    }

    /// <summary>
    /// One conference unit on the hall canvas: its number and name, green while its mic is open,
    /// framed in red while selected. It draws itself, so a click on it has the unit as its source.
    /// </summary>
    public class UnitControl : FrameworkElement
    {
        private readonly string userName;
        private readonly Action<UnitControl> savePosition;
        private double locateX;
        private double locateY;
        private bool micState;
        private bool isSelected;
        /// <summary>
        /// The point inside the unit where the press landed, subtracted on each move so the unit
        /// keeps that grab point under the cursor instead of jumping its corner to it.
        /// </summary>
        private Point dragOffset;

        public UnitControl(int unitID, string userName, int locateX, int locateY, bool? canBeDragged, Action<UnitControl> savePosition)
        {
            UnitID = unitID;
            this.userName = userName;
            LocateX = locateX;
            LocateY = locateY;
            // A null canBeDragged counts as false, so the unit stays fixed unless true is passed.
            DragBehavior = new DragBehavior { CanBeDragged = canBeDragged == true };
            this.savePosition = savePosition;
            // OnRender sizes the box and centres the text from the RenderSize that this fixed size
            // produces.
            Width = 64;
            Height = 44;
        }

        public int UnitID { get; private set; }

        public DragBehavior DragBehavior { get; private set; }

        public double LocateX
        {
            get { return locateX; }
            // Canvas.SetLeft takes effect only while the unit's parent is a Canvas.
            set { locateX = value; Canvas.SetLeft(this, value); }
        }

        public double LocateY
        {
            get { return locateY; }
            set { locateY = value; Canvas.SetTop(this, value); }
        }

        public bool MicState
        {
            get { return micState; }
            set { micState = value; InvalidateVisual(); }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; InvalidateVisual(); }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            Pen frame = isSelected ? new Pen(Brushes.Red, 3) : new Pen(Brushes.DimGray, 1);
            drawingContext.DrawRoundedRectangle(micState ? Brushes.LimeGreen : Brushes.LightGray, frame, new Rect(RenderSize), 4, 4);
            // D3 pads the number to three digits, so unit 7 shows "007" with the user name on the
            // next line.
            FormattedText text = new FormattedText(string.Format("{0:D3}\n{1}", UnitID, userName), CultureInfo.CurrentUICulture,
                FlowDirection.LeftToRight, new Typeface("Segoe UI"), 12, Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip);
            text.MaxTextWidth = RenderSize.Width;
            text.TextAlignment = TextAlignment.Center;
            // Centres the text vertically: with a height of 44 and text 32 high, it is drawn at y
            // = 6.
            drawingContext.DrawText(text, new Point(0, (RenderSize.Height - text.Height) / 2));
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (DragBehavior.CanBeDragged)
            {
                dragOffset = e.GetPosition(this);
                // Capture keeps move and release events coming to this unit even when the cursor
                // leaves it during a fast drag.
                CaptureMouse();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (IsMouseCaptured)
            {
                // The position is taken relative to the parent canvas. Grabbed at (10, 5) with the
                // cursor at (200, 100), the unit moves to 190, 95.
                Point position = e.GetPosition((IInputElement)VisualTreeHelper.GetParent(this));
                LocateX = position.X - dragOffset.X;
                LocateY = position.Y - dragOffset.Y;
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            // Only a release that ends a drag started here saves the position, so a plain click on
            // a fixed unit never calls savePosition.
            if (IsMouseCaptured)
            {
                ReleaseMouseCapture();
                savePosition(this);
            }
        }
    }
}
