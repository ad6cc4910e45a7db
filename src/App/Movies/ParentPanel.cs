using System.Windows.Forms;

namespace App.Movies
{
    /// <summary>The panel of the save-video dialog that hosts the off-screen view of a movie and its cancel flag.</summary>
    public class ParentPanel : Panel
    {
        /// <summary>Set (by the dialog's Cancel) to stop making the movie.</summary>
        public bool imageGenerationIsCanceled;
    }
}
