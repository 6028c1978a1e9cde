/*
 * Draws the game board as a grid of tiles and turns screen taps into moves. Empty squares use a
 * plain tile, and owned squares use a cell cut from a sprite sheet, picked by piece count and
 * owner. InitializeGame must come before StartGame, GetDrawnBoardSize or any useful paint, because
 * it sets the board and subscribes to its events. Board change events repaint a single square at
 * once. A new turn throws away queued taps, and a computer move is shown by outlining its square
 * and pausing.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Domination.GameEngine;
using DominationPPC;
using System.IO;
using System.Threading;

namespace Domination.Controls
{
    /// <summary>
    /// Control that draws the game board and handles clicks on its squares.
    /// </summary>
    public class DominationControl : System.Windows.Forms.Control
    {
        // These are set up in the constructor.
        // Button off touch-up image
        readonly Image _emptyButton;
        /// <summary>
        /// Sprite sheet of owned squares: column is the piece count minus one and row is the
        /// owner's Id, each cell _bitmapSize in size.
        /// </summary>
        Image _balls;
        /// <summary>
        /// Size of one tile in the source images, taken from the empty square bitmap; it is both
        /// the sprite cell size and the width and height of every drawn square.
        /// </summary>
        Size _bitmapSize;
        // The size on screen - initially the same as _bitmapSize but
        // may be scaled if a medium to small screen
        Size _boardSquareSize;

        /// <summary>
        /// Sequential layout lets the struct be marshalled as the native message record that
        /// PeekMessage fills in.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MSG
        {
            public IntPtr hwnd;
            public int message;
            public IntPtr wParam;
            public IntPtr lParam;
            public int time;
            public Point pt;
        }
        /// <summary>
        /// Native Windows CE message call; with PM_REMOVE it takes the matched message off the
        /// thread's queue, so it never reaches the control.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint="PeekMessage", CharSet=CharSet.Auto, SetLastError=true)]
        public static extern bool PeekMessage(
            out MSG lpMsg, 
            IntPtr hWnd, 
            int wMsgFilterMin, 
            int wMsgFilterMax,
            int wRemoveMsg);

        private const int WM_MOUSEFIRST = 0x0200;
        /// <summary>
        /// ClearMouseClickMessages filters on exactly this message, so only left button presses are
        /// discarded.
        /// </summary>
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_MOUSELAST = 0x020D;
        private const int PM_REMOVE = 0x0001;

        // This Control needs a back reference
        // to the Board.

        private Board _board = null; 
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Both images come from embedded resources, and the square size starts out equal to the
        /// bitmap size.
        /// </summary>
        public DominationControl()
        {
            // This call is required by the Windows.Forms designer.
            InitializeComponent();

            _balls = GetImage("DominationPPC.Images.Balls.gif");
            _emptyButton = GetImage("DominationPPC.Images.BoardSquare.bmp");

            _boardSquareSize = _bitmapSize = _emptyButton.Size;
        }

        /// <summary>
        /// Pixel size of the whole grid: with 40x40 tiles on a 6x8 board it returns 240x320; _board
        /// must already be set.
        /// </summary>
        public Size GetDrawnBoardSize()
        {
            return new Size(_boardSquareSize.Width * _board.Width, _boardSquareSize.Height * _board.Height);
        }


        /// <summary>
        /// Before the new board is hooked up, the old one is finished and every handler this
        /// control added to it and its players is removed, so it can no longer repaint squares or
        /// play sounds. Removal works because a delegate to the same method on the same instance
        /// compares equal to the one that was added.
        /// </summary>
        public void InitializeGame(Board gameBoard)
        {
            if (_board != null)
            {
                _board.FinishGame();
                _board.Changed -= new System.EventHandler(this.board_Changed);
                _board.Explosion -= new System.EventHandler(this.board_Explosion);
                _board.PlayersTurn -= new Domination.GameEngine.PlayerEventHandler(this.board_PlayersTurn);
                foreach (Player p in _board.Players)
                {
                    p.AboutToMakeAutomaticMove -= new AboutToMakeAutomaticMoveEventHandler(Player_AboutToMakeAutomaticMove);
                }
            }
            _board = gameBoard;
            _board.Changed += new System.EventHandler(this.board_Changed);
            _board.Explosion += new System.EventHandler(this.board_Explosion);
            _board.PlayersTurn += new Domination.GameEngine.PlayerEventHandler(this.board_PlayersTurn);
            foreach (Player p in _board.Players)
            {
                p.AboutToMakeAutomaticMove += new AboutToMakeAutomaticMoveEventHandler(Player_AboutToMakeAutomaticMove);
            }
        }

        /// <summary>
        /// Advancing to the next player begins play, which raises the turn event handled by
        /// board_PlayersTurn.
        /// </summary>
        public void StartGame()
        {
            _board.MoveToNextPlayer();
        }

        /// <summary>
        /// Outlines the square the computer has chosen, then blocks the UI thread for half a second
        /// so the choice stays visible.
        /// </summary>
        private void Player_AboutToMakeAutomaticMove(object sender, AboutToMakeAutomaticMoveEventArgs args)
        {
            HighlightSquare(args.BoardSquare);

            // Pause for a bit so that the human player can see what move the computer player is about to make
            Thread.Sleep(500);

            // Lets queued window messages, such as the paint for the red outline, run before this
            // handler returns.
            Application.DoEvents();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Convert from Project Designer code

        private void InitializeComponent()
        {
        }

        /// <summary>
        /// File will be compiled into application and resource is scope this namespace upwards
        /// </summary>
        /// <param name="filenamePath">this should include namespace of assembly</param>
        /// <returns></returns>
        private Image GetImage(string filenamePath)
        {
            // The resource name must be the full manifest name, including the folder path, such as
            // "DominationPPC.Images.Balls.gif".
            Assembly asm = Assembly.GetExecutingAssembly();
            using (Stream stream = asm.GetManifestResourceStream(filenamePath))
            {
                if (stream == null)
                {
                    MessageBox.Show("File " + filenamePath + " not embedded correctly!");
                    System.Diagnostics.Debugger.Break();
                }
                // GDI+ reads a bitmap's stream while the bitmap lives, so a copy is returned.
                using (Bitmap loaded = new Bitmap(stream))
                {
                    return new Bitmap(loaded);
                }
            }
        }

        /// <summary>
        /// Draws the tile at its natural size at the rectangle's corner, without scaling it to the
        /// rectangle.
        /// </summary>
        private void DrawEmptySquare(Graphics g, Rectangle location)
        {
            g.DrawImage(_emptyButton, location.X, location.Y);
        }

        /// <summary>
        /// Copies one sprite cell into the square. For example, 2 pieces owned by player Id 1 with
        /// 40x40 tiles gives a source rectangle of (40, 40, 40, 40). The square must have an owner
        /// and at least one piece.
        /// </summary>
        private void DrawBoardSquare(Graphics g, Rectangle location, BoardSquare sq)
        {
            // Subtract one because numPieces has one for the empty "off" state
            int col = sq.NumPieces - 1;
            int row = sq.OwningPlayer.Id;
            Rectangle ballsLocation = new Rectangle(col*_bitmapSize.Width, row*_bitmapSize.Height, _bitmapSize.Width, _bitmapSize.Height);

            g.DrawImage(_balls, location, ballsLocation, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Only squares whose rectangle meets the clip area are drawn, so invalidating one square
        /// repaints just that square.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint (e);

            if (_board == null)
            {
                // With no board there is only text, and nothing clears the area behind it because
                // OnPaintBackground does nothing.
                Brush backgroundBrush = new SolidBrush(Color.CornflowerBlue);
                e.Graphics.DrawString("No game in progress", this.Font, backgroundBrush, 0, 0);
                backgroundBrush.Dispose();
            }
            else
            {
                for (int x = 0; x < _board.Width; x++)
                {
                    for (int y = 0; y < _board.Height; y++)
                    {
                        BoardSquare sq = _board.GetBoardSquare(x, y);
                        Rectangle rect = GetRectForBoardSquare(sq);
                        if (rect.IntersectsWith(e.ClipRectangle))
                        {
                            if (sq.OwningPlayer == null)
                            {
                                DrawEmptySquare(e.Graphics, rect);
                            }
                            else
                            {
                                DrawBoardSquare(e.Graphics, rect, sq);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Taps are ignored once the game is over. An illegal square plays the wrong-move sound and
        /// leaves the turn with the same player.
        /// </summary>
        protected virtual void OnSquareClicked(BoardSquare square)
        {
            if (!_board.IsGameOver)
            {
                Player player = _board.CurrentPlayer;
                if (square.CanPlacePiece(player))
                {
                    square.PlacePiece(player);
                    // The turn passes only after the piece is placed, so the next player sees the
                    // board that results from this move.
                    _board.MoveToNextPlayer();
                }
                else
                {
                    DominationPPC.SoundUtilities soundUtils = new DominationPPC.SoundUtilities();
                    soundUtils.PlaySound(DominationPPC.SoundEffect.WrongMove);
                }
            }
        }

        /// <summary>
        /// The loop body is empty because the condition does the work: each call removes one queued
        /// left button press for any window of this thread, until none is left.
        /// </summary>
        private void ClearMouseClickMessages()
        {
            MSG msg;
            do
            {
            }
            while (PeekMessage(out msg, IntPtr.Zero, WM_LBUTTONDOWN, WM_LBUTTONDOWN, PM_REMOVE));
        }

        /// <summary>
        /// Hit-tests every square against the tap. While both sizes are equal the rectangles tile
        /// without overlapping, so at most one square matches. For example, with 40-pixel tiles a
        /// tap at (85, 30) selects x = 2, y = 0.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown (e);

            // Game is not yet initialized
            if (_board == null)
            {
                return;
            }

            // Only process clicks if its the human player's turn to do something.
            if (_board.CurrentPlayer.IsHumanPlayer)
            {
                Point p = new Point(e.X, e.Y);
                for (int x = 0; x < _board.Width; x++)
                {
                    for (int y = 0; y < _board.Height; y++)
                    {
                        if (GetRectForBoardSquare(x, y).Contains(p.X, p.Y))
                        {
                            BoardSquare sq = _board.GetBoardSquare(x, y);
                            OnSquareClicked(sq);
                        }
                    }
                }
            }
        }

        // Never call base, because it fills in the background with
        // White.
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        #endregion

        // My callbacks for the Board Changed event.
        private void board_Changed(object sender, System.EventArgs e)
        {
            // The sender is cast to BoardSquare, so only that square is invalidated. Update paints
            // it straight away, so each change shows in turn instead of being merged into one
            // later paint.
            Invalidate(GetRectForBoardSquare((BoardSquare)sender));
            Update();
        }

        // My callbacks for the Board Explosion event.
        private void board_Explosion(object sender, System.EventArgs e)
        {
            // A sound is played for every explosion the board reports.
            DominationPPC.SoundUtilities soundUtils = new DominationPPC.SoundUtilities();
            soundUtils.PlaySound(DominationPPC.SoundEffect.BubblePop);
        }

        #region Control drawing code

        /// <summary>
        /// The position comes from _boardSquareSize and the extent from _bitmapSize. For example, x
        /// = 3, y = 2 with 40-pixel tiles gives (120, 80, 40, 40).
        /// </summary>
        private Rectangle GetRectForBoardSquare(int x, int y)
        {
            Point p = new Point(_boardSquareSize.Width * x, _boardSquareSize.Height * y);

            return new Rectangle(p.X, p.Y, _bitmapSize.Width, _bitmapSize.Height);
        }

        private Rectangle GetRectForBoardSquare(BoardSquare sq)
        {
            return GetRectForBoardSquare(sq.X, sq.Y);
        }
        #endregion

        /// <summary>
        /// Draws straight onto the screen rather than through OnPaint, so the outline lasts only
        /// until that square is next painted. The inset of one pixel on each side keeps it inside
        /// the tile.
        /// </summary>
        public void HighlightSquare(BoardSquare square)
        {
            Rectangle r = GetRectForBoardSquare(square.X, square.Y);

            r.Inflate(-1,-1);
            using (Graphics g = CreateGraphics())
            {
                using (Pen p = new Pen(Color.Red))
                {
                    g.DrawRectangle(p, r);
                }
            }
        }

        /// <summary>
        /// Throws away taps queued during the previous turn so they are not applied to this one,
        /// then paints anything still pending.
        /// </summary>
        private void board_PlayersTurn(object sender, PlayerEventArgs args)
        {
            ClearMouseClickMessages();

            Update();
        }
    }
}
