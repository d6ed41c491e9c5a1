using System;
using System.Windows.Forms;

namespace GALTAFEN.WindowsForms
{
    /// <summary>
    /// Dialog für die Anzeige, wieviele Vorgänge bereits bearbeitet wurden.
    /// </summary>
    public partial class ProgressDialog : Form
    {
        /// <summary>
        /// Getter/Setter für das Maximum der Prozessanzeige.
        /// </summary>
        private int MaxValue { get; set; }

        /// <summary>
        /// Getter/Setter für das Minimum der Prozessanzige.
        /// </summary>
        private int MinValue { get; set; }

        /// <summary>
        /// Getter/Setter für den letzten Fortschritt.
        /// </summary>
        private int Latest { get; set; }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public ProgressDialog(int max)
        {
            InitializeComponent();

            MaxValue = max;
            MinValue = 0;
            progressBar.Minimum = MinValue;
            progressBar.Maximum = MaxValue;
            Latest = MinValue;
            statusLabel.Text = String.Format("{0}/{1} Vorgänge bearbeitet.", Latest, MaxValue);

            // Shown modeless, so the caller's loop keeps running while the dialog is visible.
            Show();
        }

        /// <summary>
        /// Erhöht den Prozess um eins und updated sich selbst.
        /// </summary>
        public void IncreaseProgress()
        {
            this.progressBar.Increment(1);
            // Update repaints at once, because the caller's loop on the UI thread gives the form
            // no chance to paint.
            this.progressBar.Update();

            this.Latest += 1;

            statusLabel.Text = String.Format("{0}/{1} Vorgänge bearbeitet.", Latest, MaxValue);
            statusLabel.Update();

            // Closes itself at the last item: with max 3, the third call shows "3/3" and closes.
            if (Latest >= MaxValue)
            {
                Close();
            }
        }

        private void ProgressDialog_Load(object sender, EventArgs e)
        {
        }
    }
}
