/*
 * Adds a button item with the given caption and click handler to a popup menu and returns its new
 * link.
 */
using DevExpress.XtraBars;

namespace BRAVEBEX.Proteus.Configuration.Editors {
	public static class BarManagerExtensions {
		public static BarItemLink AddBarButtonItem(this PopupMenu pMenu, string pCaption, ItemClickEventHandler pEventHandler) {
			pMenu.Manager.ForceLinkCreate();
			BarButtonItem lItem = new BarButtonItem(pMenu.Manager, pCaption);
			lItem.ItemClick += pEventHandler;
			return pMenu.AddItem(lItem);
		}
	}
}
