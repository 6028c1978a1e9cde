/*
 * Draws a button from images. While the pointer is held down it shows the pressed image, otherwise
 * the background image. The Text is centred over the image, and a one-pixel black border is drawn
 * around the control.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DominationPPC.PictureButton
{
	public class PictureButton : System.Windows.Forms.Control
	{
		#region Public Properties

		private System.Drawing.Image backgroundImage;
		public System.Drawing.Image BackgroundImage
		{
			get { return backgroundImage;  }
			set { backgroundImage = value; }
		}

		private System.Drawing.Image pressedImage;
		public System.Drawing.Image PressedImage
		{
			get { return pressedImage;  }
			set { pressedImage = value; }
		}

		#endregion

		private bool pressed = false;

		#region Handle Clicking

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			// Invalidate forces a repaint so the pressed image appears at once; the mouse-up
			// handler does the same to restore the background image.
			pressed = true;

			Invalidate();

			base.OnMouseDown (e);
		}

		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			pressed = false;

			Invalidate();

			base.OnMouseUp (e);
		}

		#endregion

		#region Drawing

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			// With no pressed image, a pressed button falls back to the background image. With
			// neither image, only the text and border are drawn.
			if (pressed && pressedImage != null)
			{
				e.Graphics.DrawImage(pressedImage, 0, 0);
			}
			else if (backgroundImage != null)
			{
				e.Graphics.DrawImage(backgroundImage, 0, 0);
			}

			// The text is centred in the client area: with 100x30 client size and 40x12 text, it
			// is drawn at (30, 9).
			if (Text.Length > 0)
			{
				SizeF textSize = e.Graphics.MeasureString(Text, Font);

				using (SolidBrush textBrush = new SolidBrush(ForeColor))
				{
					e.Graphics.DrawString(Text, Font, textBrush,
						(ClientSize.Width - textSize.Width) / 2,
						(ClientSize.Height - textSize.Height) / 2);
				}
			}

            // just a development cludge so we can tell that the control drew, but there's no image there...
            // Note that you MUST have a Black Pen defined here if this is to work on a monochrome display
            using (System.Drawing.Pen borderPen = new System.Drawing.Pen(System.Drawing.Color.Black))
            {
                // The width and height are reduced by one so the right and bottom edges stay
                // inside the client area.
                e.Graphics.DrawRectangle(borderPen, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
            }

			base.OnPaint (e);
		}

		#endregion
	}
}
