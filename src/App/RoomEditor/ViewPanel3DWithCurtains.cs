/*
 * Hosts a PickableView between two dark curtain panels that mask the area outside a picture of a
 * given aspect ratio. ShowCurtains records the picture size and lays out the curtains, OnResize
 * lays them out again, and HideCurtains only hides them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.UI;

namespace App.RoomEditor
{
    public class ViewPanel3DWithCurtains : ViewPanel
    {
        private readonly Panel m_curtain1 = new Panel { BackColor = Color.FromArgb(40, 40, 40) };
        private readonly Panel m_curtain2 = new Panel { BackColor = Color.FromArgb(40, 40, 40) };
        private Size m_pictureSize;

        /// <summary>
        /// The curtains start hidden until ShowCurtains is called with a valid size.
        /// </summary>
        public ViewPanel3DWithCurtains(PickableView view)
        {
            Name = "ViewPanel3DWithCurtains";
            View = view;
            view.Dock = DockStyle.Fill;
            Controls.Add(view);
            Controls.Add(m_curtain1);
            Controls.Add(m_curtain2);
            HideCurtains();
        }

        public PickableView View { get; }

        public bool CurtainsVisible
        {
            get { return m_curtain1.Visible; }
        }

        public void ShowCurtains(Size pictureSize)
        {
            m_pictureSize = pictureSize;
            // Curtains appear only for a positive size, which also keeps LayoutCurtains from
            // dividing by a zero height.
            m_curtain1.Visible = m_curtain2.Visible = pictureSize.Width > 0 && pictureSize.Height > 0;
            LayoutCurtains();
        }

        public void HideCurtains()
        {
            m_curtain1.Visible = m_curtain2.Visible = false;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutCurtains();
        }

        private void LayoutCurtains()
        {
            // Hidden curtains keep their old layout until they are shown again.
            if (!CurtainsVisible)
                return;
            Size client = ClientSize;
            double aspect = (double)m_pictureSize.Width / m_pictureSize.Height;
            // For a 1000 x 500 client and a 4:3 picture, 500 * 1.333 = 667 < 1000, so the bars go
            // on the sides with a gap of (1000 - 667) / 2 = 166.
            bool sides = client.Width > client.Height * aspect;
            int gap = sides ? (int)((client.Width - client.Height * aspect) / 2) : (int)((client.Height - client.Width / aspect) / 2);
            m_curtain1.Dock = sides ? DockStyle.Left : DockStyle.Top;
            m_curtain2.Dock = sides ? DockStyle.Right : DockStyle.Bottom;
            m_curtain1.Width = m_curtain2.Width = sides ? gap : client.Width;
            m_curtain1.Height = m_curtain2.Height = sides ? client.Height : gap;
            // Bringing the fill-docked view to the front makes it dock after the curtains, so it
            // fills only the space between them.
            View.BringToFront();
        }
    }
}
