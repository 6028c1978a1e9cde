/*
 * Draws a score chart for a Board: one row per player, with a colored bar scaled against the
 * player who holds the most pieces. Setting Board subscribes to its PlayersTurn event, and each
 * turn change forces an immediate repaint through board_PlayersTurn. OnPaint splits the inner
 * rectangle evenly into rows. Dead players keep their row but leave it blank, and the current
 * player gets an outlined square left of its bar.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Domination.GameEngine;

namespace Domination.Controls
{
    /// <summary>
    /// Summary description for ScoreControl.
    /// </summary>
    public class ScoreControl : System.Windows.Forms.Control
    {
        private const int PLAYER_BAR_GAP = 1;
        private const int PLAYER_BAR_MINSIZE = 3;
        private const int INDICATOR_GAP = 5;

        private Board _board;

        /// <summary>
        /// Indexed by Player.Id, which is why the Board setter rejects boards with more players
        /// than there are colors here.
        /// </summary>
        private readonly Color[] _playerColors =
            new Color[]
                {
                    Color.Red,
                    Color.Green,
                    Color.Blue,
                    Color.Yellow
                };

        public ScoreControl()
        {
        }

        [DefaultValue(null)]
        public Board Board
        {
            get { return _board; }
            set
            {
                if (value.Players.Length > _playerColors.Length)
                {
                    throw new
                        ArgumentOutOfRangeException("number of players out of range");
                }
                _board = value;
                _board.PlayersTurn += new PlayerEventHandler(board_PlayersTurn);
            }
        }

        private Rectangle PlayerBarSquare
        {
            // Inner drawing area, inset 4 pixels left and right, 2 at the top and 3 at the bottom.
            get { return new Rectangle(4, 2, Width - 8, Height - 5); }
        }

        private void DrawBackground(Graphics g)
        {
            Brush bkgndBrush = new SolidBrush(BackColor);
            g.FillRectangle(bkgndBrush, ClientRectangle);
            bkgndBrush.Dispose();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            DrawBackground(e.Graphics);

            if (_board == null)
                return;

            Rectangle barsq = PlayerBarSquare;
            // Adding the gap back lets the last row drop its trailing gap; a 40-pixel area with
            // four players gives (40 + 1) / 4 = 10 pixels per row, nine of them painted.
            int lineheight = (barsq.Height + PLAYER_BAR_GAP) / _board.Players.Length;

            int maxpieces = 0;
            foreach (Player p in _board.Players)
            {
                maxpieces = Math.Max(maxpieces, p.NumPieces);
            }

            int liney = barsq.Top;
            int indicatorsquaresize = lineheight - PLAYER_BAR_GAP;
            int indicatorsquarewidth = indicatorsquaresize + INDICATOR_GAP;
            // Continuing that example with a 100-pixel-wide area, the indicator takes 9 + 5 = 14
            // pixels, so maxbarwidth is 100 - 3 - 14 = 83.
            int maxbarwidth = barsq.Width - PLAYER_BAR_MINSIZE - indicatorsquarewidth;


            foreach (Player p in _board.Players)
            {
                if (p.IsDead)
                {
                    liney += lineheight;
                    continue;
                }

                int numpieces = p.NumPieces;
                int barwidth;
                // This check also guards the division, because maxpieces is zero only when every
                // player has zero pieces; 5 pieces against a maximum of 10 gives 3 + 5 * 83 / 10 =
                // 44 pixels.
                if (numpieces == 0)
                    barwidth = PLAYER_BAR_MINSIZE;
                else
                    barwidth = PLAYER_BAR_MINSIZE + (numpieces*maxbarwidth)/maxpieces;

                Rectangle br = new Rectangle(indicatorsquarewidth, liney, barwidth, lineheight - PLAYER_BAR_GAP);
                Brush brush = new SolidBrush(_playerColors[p.Id]);
                e.Graphics.FillRectangle(brush, br);

                if (p == _board.CurrentPlayer)
                {
                    // One pixel smaller than the row, so that DrawRectangle's outline, which
                    // reaches one pixel past the width and height, stays inside the row.
                    Rectangle r2 = new Rectangle(barsq.Left, liney, indicatorsquaresize - 1,
                                                 lineheight - PLAYER_BAR_GAP - 1);
                    e.Graphics.FillRectangle(brush, r2);

                    Pen pen = new Pen(Color.Black);
                    e.Graphics.DrawRectangle(pen, r2);
                    pen.Dispose();
                }
                brush.Dispose();

                liney += lineheight;
            }
        }

        private void board_PlayersTurn(object sender, PlayerEventArgs args)
        {
			// Update after Invalidate paints at once instead of waiting for the next queued paint
			// message.
			this.Invalidate ();
			this.Update ();
        }
    }
}
