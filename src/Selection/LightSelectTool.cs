/*
 * Selection tool for lights that redraws its GUI objects when the document is modified, when the
 * current light changes or when a setting changes. Activation subscribes all three handlers and
 * deactivation removes them. The flag keeps repeated activations from subscribing twice and keeps
 * a deactivation without a matching activation from removing anything. Each handler just calls
 * UpdateGuiObject.
 */
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Document;
using Priteza.Geom3D.Gui;
using EditorTools;

namespace Selection
{
	internal partial class LightSelectTool : Select3DTool
    {
        readonly CustomGuiElement m_lightsGui = new CustomGuiElement("SelectLightTool::m_lightsGui");
        readonly CustomGuiElement m_lightBillboardGui = new CustomGuiElement("SelectLightTool::m_lightBillboardGui");
        /// <summary>
        /// True while the three handlers are attached.
        /// </summary>
        private bool _subscribedLight;

        public LightSelectTool(ToolManager2 view)
            : base(view)
        {
        }

        /// <summary>
        /// Never assigned, so it always reads false.
        /// </summary>
        protected override bool IsSelectionLocked { get; }

		/// <summary>
		/// Subscription comes after the base activation; deactivation removes it after the base
		/// deactivation.
		/// </summary>
		public override void OnActivated2()
        {
            base.OnActivated2();
            SubscribeOnTreeView();
        }

        public override void OnDeactivate2()
        {
            base.OnDeactivate2();
            UnsubscribeOnTreeView();
        }

        private void SubscribeOnTreeView()
        {
            if (!_subscribedLight)
            {
                ChangeManager.ModifyingDocumentEvent += UpdateGuiObjects;
                Updator.CurLight.Change += HandleLightChange;
                Get.PritezaSettings.SettingChanged += OnSettingChanged;
                _subscribedLight = true;
            }

        }

        private void UnsubscribeOnTreeView()
        {
            if (_subscribedLight)
            {
                ChangeManager.ModifyingDocumentEvent -= UpdateGuiObjects;
                Updator.CurLight.Change -= HandleLightChange;
                Get.PritezaSettings.SettingChanged -= OnSettingChanged;
                _subscribedLight = false;
            }
        }

        /// <summary>
        /// Adapters that map each event's signature onto the same UpdateGuiObject call.
        /// </summary>
        private void UpdateGuiObjects()
        {
            UpdateGuiObject();
        }

        private void OnSettingChanged(object sender, Priteza.Framework.Settings.SettingChangedEventArgs e)
        {
            UpdateGuiObject();
        }

        private void HandleLightChange()
        {
            UpdateGuiObject();
        }
    }
}
