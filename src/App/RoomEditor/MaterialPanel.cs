/*
 * UserControl with Simple and Advanced tabs, each holding one material content control that is
 * also exposed as a property.
 */
using System.Windows.Forms;

namespace App.RoomEditor
{
    public class MaterialPanel : UserControl
    {
        public MaterialPanel()
        {
            Name = "MaterialPanel";
            var tabs = new TabControl { Dock = DockStyle.Fill };
            tabs.TabPages.Add(new TabPage("Simple") { Controls = { SimpleContent } });
            tabs.TabPages.Add(new TabPage("Advanced") { Controls = { AdvancedContent } });
            Controls.Add(tabs);
        }

        /// <summary>
        /// Auto-property initializers run before the constructor body, so both contents exist when
        /// the tabs are built.
        /// </summary>
        public SimpleMaterialTabPageContent SimpleContent { get; } = new SimpleMaterialTabPageContent { Dock = DockStyle.Fill };

        public AdvancedMaterialTabPageContent AdvancedContent { get; } = new AdvancedMaterialTabPageContent { Dock = DockStyle.Fill };
    }
}
