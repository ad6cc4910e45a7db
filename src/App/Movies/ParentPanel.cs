/*
 * Panel subclass that adds only one public boolean field.
 */
using System.Windows.Forms;

namespace App.Movies
{
    public class ParentPanel : Panel
    {
        public bool imageGenerationIsCanceled;
    }
}
