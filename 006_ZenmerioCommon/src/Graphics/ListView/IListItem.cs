using System;
using Zenmerio.Common.Navigation;

namespace Zenmerio.Common.Graphics.ListView
{
	/// <summary>
	/// One row of a list view: it makes elements, holds the selection and accessory actions, and
	/// can be a section title.
	/// </summary>
	public interface IListItem : IClearCache, IClearLayout
	{
		/// <summary>
		/// Set the accessory type before the element is made so the cell shows it.
		/// </summary>
		AccessoryType GetAccessoryType();
		void SetAccessoryType(AccessoryType type);

		/// <param name="reload">Reload.</param>
		void HandleContextReload(ReloadType reload);

		/// <summary>
		/// Return the element already made for this list item, if any.
		/// </summary>
		IElement GetExistingElement();

		/// <summary>
		/// Always make a new list item when called
		/// </summary>
		/// <param name="model">Model this list item will be implemented in</param>
		/// <param name="rowIndex">Row index of this particular list item</param>
		IElement GetElement(IListViewModel model, int rowIndex);

		/// <summary>
		/// The actions come from the getters set below, so each call can give a fresh action.
		/// </summary>
		ContextAction GetAccessoryAction();

		ContextAction GetSelectionAction();

		void SetSelectionActionGetter(Func<ContextAction> getter);
		void SetAccessoryActionGetter(Func<ContextAction> getter);
		IListViewModel TryGetListViewModel();
		/// <summary>
		/// Holds this item's selection state.
		/// </summary>
		ISelectionInfo GetSelectionInfo();
		bool IsSectionTitle();
		void SetIsSectionTitle(bool isTitle);
		/// <summary>
		/// Called after the front end has selected this item.
		/// </summary>
		void FrontEndWasSelected();
		/// <summary>
		/// Title text for iOS section headers.
		/// </summary>
		string GetIOSSectionTitleText();

		/// <summary>
		/// Will generally be called by an instance of ListViewModel on instances of this that it owns.
		/// </summary>
		void UpdateContentFromModel();

		/// <summary>
		/// Called when the accessory action failed.
		/// </summary>
		void HandleAccessoryFailure();
	}
}
