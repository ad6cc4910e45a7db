// ExportDialog.Designer.cs has `using DialogResult = Priteza.Framework.Skin.Controls.DialogResult;` (unused there).
// The name is a namespace, not an enum: a type named DialogResult in Priteza.Framework.Skin.Controls would make
// `DialogResult.OK` ambiguous with System.Windows.Forms.DialogResult in every form that imports both namespaces
// (SavePictureForm, ViewerExportForm). A namespace is not imported by `using Priteza.Framework.Skin.Controls;`.
// Inside namespace Priteza.Framework.Skin.Controls itself, write System.Windows.Forms.DialogResult in full.
namespace Priteza.Framework.Skin.Controls.DialogResult
{
}
