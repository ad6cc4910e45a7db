/*
 * Keeps the loaded object (CurrentObject) as it was read and holds the user's changes apart, as
 * turns in m_transform and per-axis factors in m_scale. BuildAdjustedObject applies Transform and
 * the scale to a fresh clone whenever the preview, the size fields or OK need the result. LoadFile
 * resets these changes before reading, and every edit ends in RefreshPreview, which redraws and
 * rewrites the size fields. IsUpdating keeps those rewrites from feeding back into ApplySize.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace App.Import
{
    // The import dialog's loading and adjusting: a file is read through Source into a preview; the object is turned by
    // 90 degrees about an axis and sized in millimetres (uniformly with "Keep proportions"). OK keeps the object
    // (ImportedObject) and its textures; closing otherwise discards them.
    public partial class ImportDialog
    {
        private Object3DViewerHost m_object3DViewer;

        /// <summary>
        /// Scale factors along the world axes, relative to the loaded size; 1, 1, 1 leaves the size
        /// unchanged.
        /// </summary>
        private Vector3D m_scale = new Vector3D(1, 1, 1);

        /// <summary>
        /// Set only by OK; null after every load.
        /// </summary>
        public Object3D ImportedObject { get; private set; }

        private Object3D BuildAdjustedObject()
        {
            // A new clone each time, so CurrentObject stays as loaded and edits never compound.
            Object3D result = CurrentObject.Clone();
            result.CompileTransform(Transform * Matrix4D.BuildScale(m_scale.X, m_scale.Y, m_scale.Z));
            return result;
        }

        private void LoadFile(string fileName)
        {
            // The source is set before DiscardObject, which hands the old object back to it;
            // VRML97 is the default.
            if (m_source == null)
                m_source = Vrml.Formats.Vrml97Format.Instance;
            DiscardObject();
            ImportedObject = null;
            ClearErrors();
            m_transform = new Matrix4D();
            m_scale = new Vector3D(1, 1, 1);
            // On a missing file the old object is already gone, so the message is added and the
            // size fields end up disabled.
            if (!File.Exists(fileName))
            {
                AddMessage(System.Drawing.Point.Empty, ErrorKind.Error, VrmlStrings.ResourceStrings.ReadFileError + " " + fileName);
                UpdateSizeControls();
                return;
            }
            Object3D object3D;
            using (new WaitCursor())
                object3D = m_source is Vrml.Formats.Vrml97Format vrml ? vrml.Import(fileName, AddMessage, CreateTexturesFolder(fileName))
                    : m_source.CreateObject3D(fileName, CreateTexturesFolder(fileName), AddMessage);
            CurrentObject = object3D;
            m_textBoxFileName.Text = fileName;
            SaveSettings();
            RefreshPreview();
        }

        private void DiscardObject()
        {
            // Only an object the dialog still holds is discarded; OK clears CurrentObject so the
            // kept one is not.
            if (CurrentObject != null)
                m_source.DiscardObject(CurrentObject);
            CurrentObject = null;
        }

        private void RefreshPreview()
        {
            if (CurrentObject != null)
                m_object3DViewer.SetObjectToRender(BuildAdjustedObject());
            UpdateSizeControls();
            RefreshViewer();
        }

        private void ToggleErrorPanel()
        {
            if (IsErrorPanelCollapsed)
                RestoreErrorPanel();
            else
                CollapseErrorPanel();
            AdjustSize();
        }

        private void AdjustSize()
        {
            PerformLayout();
            RefreshViewer();
        }

        private void ResetSize()
        {
            m_scale = new Vector3D(1, 1, 1);
            RefreshPreview();
        }

        private void RotateObject(Vector3D axis)
        {
            if (CurrentObject == null)
                return;
            // Each call adds a quarter turn, so four calls on one axis turn the object round once.
            m_transform = m_transform * Matrix4D.BuildRotation(axis, Math.PI / 2);
            // The sizes stay with the world axes: the scale turns along.
            Vector3D turned = Matrix4D.BuildRotation(axis, Math.PI / 2).Transform(m_scale);
            // Turning (2, 1, 1) a quarter round Z gives (-1, 2, 1), kept as (1, 2, 1): the X and Y
            // factors swap and no factor turns negative.
            m_scale = new Vector3D(Math.Abs(turned.X), Math.Abs(turned.Y), Math.Abs(turned.Z));
            RefreshPreview();
        }

        private void ResetTransform()
        {
            m_transform = new Matrix4D();
            m_scale = new Vector3D(1, 1, 1);
            RefreshPreview();
        }

        private void UpdateSizeControls()
        {
            // While set, the ValueChanged handlers reach ApplySize and return without rescaling;
            // finally clears it on the early return too.
            IsUpdating = true;
            try
            {
                if (CurrentObject == null)
                {
                    DisableSizeFields();
                    return;
                }
                EnableSizeFields();
                BoundingBox box = BuildAdjustedObject().CalculateBoundingBox();
                // Width is X, height Z and thickness Y, matching the axes that the field handlers
                // pass to ApplySize.
                SetSizeValue(m_numericUpDownExWidth, box.SizeX);
                SetSizeValue(m_numericUpDownExHeight, box.SizeZ);
                SetSizeValue(m_numericUpDownExThickness, box.SizeY);
            }
            finally
            {
                IsUpdating = false;
            }
        }

        private static void SetSizeValue(NumericUpDownEx field, double value)
        {
            field.Value = Math.Max(field.Minimum, Math.Min(field.Maximum, (decimal)value));
        }

        /// <summary>
        /// Scales by the wanted size over the adjusted object's current size on that axis: going
        /// from 500 to 1000 gives 2, applied to all three factors with Keep proportions, else to
        /// that axis only. A zero size is skipped so nothing is divided by it.
        /// </summary>
        private void ApplySize(int axis, decimal value)
        {
            if (IsUpdating || CurrentObject == null)
                return;
            BoundingBox box = BuildAdjustedObject().CalculateBoundingBox();
            double size = axis == 0 ? box.SizeX : axis == 1 ? box.SizeY : box.SizeZ;
            if (size <= 0)
                return;
            double factor = (double)value / size;
            if (m_checkBoxKeepProportions.Checked)
                m_scale = m_scale * factor;
            else
                m_scale = new Vector3D(m_scale.X * (axis == 0 ? factor : 1), m_scale.Y * (axis == 1 ? factor : 1), m_scale.Z * (axis == 2 ? factor : 1));
            RefreshPreview();
        }

        private void m_numericUpDownExWidth_ValueChanged(object sender, EventArgs e)
        {
            m_newWidthValue = (double)m_numericUpDownExWidth.Value;
            ApplySize(0, m_numericUpDownExWidth.Value);
        }

        private void m_numericUpDownExHeight_ValueChanged(object sender, EventArgs e)
        {
            m_newHeightValue = (double)m_numericUpDownExHeight.Value;
            ApplySize(2, m_numericUpDownExHeight.Value);
        }

        private void m_numericUpDownExThickness_ValueChanged(object sender, EventArgs e)
        {
            m_newThicknessValue = (double)m_numericUpDownExThickness.Value;
            ApplySize(1, m_numericUpDownExThickness.Value);
        }

        private void m_buttonBrowse_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = (m_source ?? Vrml.Formats.Vrml97Format.Instance).GetDescription();
                if (File.Exists(m_textBoxFileName.Text))
                    dialog.FileName = m_textBoxFileName.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    LoadFile(dialog.FileName);
            }
        }

        private void m_object3DViewer_MouseUp(object sender, MouseEventArgs e)
        {
            m_mousePosition = e.Location;
            if (CurrentObject != null)
                m_object3DViewer.Cursor = Get.SkinManager.GetCursorById("Cursor_18.cur");
            if (e.Button == MouseButtons.Right && CurrentObject != null)
                m_contextMenu3DViewer.Show(m_object3DViewer, e.Location);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Enter in the file name box goes to its KeyDown handler and is consumed, so it does
            // not act as the dialog's default button.
            if (keyData == Keys.Return && ActiveControl == m_textBoxFileName)
            {
                m_textBoxFileName_KeyDown(m_textBoxFileName, new KeyEventArgs(keyData));
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override string CheckValidInputData()
        {
            return CurrentObject == null ? "Choose a file to import." : null;
        }

        protected override void OkButton_Click(object sender, EventArgs e)
        {
            // The adjusted copy is what is kept; clearing CurrentObject before the base closes the
            // form keeps DiscardObject from handing it back.
            ImportedObject = BuildAdjustedObject();
            m_source.KeepObject(ImportedObject);
            CurrentObject = null;
            SaveSettings();
            base.OkButton_Click(sender, e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Runs after the base so a cancelled close keeps the object; any result but OK
            // discards it.
            base.OnFormClosing(e);
            if (!e.Cancel && DialogResult != DialogResult.OK)
                DiscardObject();
        }
    }
}
