using System;
using System.Collections.Generic;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Common
{
	public class ScreenExtras
	{
		private Dictionary<AccessoryType, ThicknessF> _AccessoryPaddingDictionary { get; } = new Dictionary<AccessoryType, ThicknessF>();

		public ScreenExtras()
		{
		}

		#region Frontend

		/// <summary>
		/// Returns zero padding for accessories that were never set.
		/// </summary>
		public ThicknessF GetFrontEndAccessoryPadding(AccessoryType accessory)
		{
			if (_AccessoryPaddingDictionary.ContainsKey(accessory))
			{
				return _AccessoryPaddingDictionary[accessory];
			}
			return ThicknessF.Zero;
		}

		#endregion

		#region Core

		/// <summary>
		/// What padding do the core accessories have by default (no frontend customization).
		/// </summary>
		/// <returns>The accessory padding.</returns>
		/// <param name="accessory">Accessory.</param>
		public ThicknessF GetCoreAccessoryPadding(AccessoryType accessory)
		{
			float rightPadding = 0;
			// AccessoryType.None gets no padding at all.
			if (accessory != AccessoryType.None)
			{
				// This is used when we don't have custom icons for the accessories.
				// The user might customized the screen with custom
				// accessories, but we don't know what they are, so we estimate with
				// these built in ones.
				float suggestedMinimum = ListViewAccessoryFactory.MinSuggestedAccessoryHeight * 0.7f;
				rightPadding = Math.Max(Screen.MainScreen.ScreenCM(0.7f, true), suggestedMinimum);
			}
			return new ThicknessF(0, 0, rightPadding, 0);
		}

		#endregion

		#region Public interface

		public ThicknessF GetAccessoryPadding(AccessoryType accessory)
		{
			ThicknessF r;
			// When the operating system wants custom icons, the built-in estimate is used;
			// otherwise the front-end table is used.
			if (WJOperatingSystem.Current.WantsCustomIconsOnListViewRows(accessory))
			{
				r = GetCoreAccessoryPadding(accessory);
			}
			else
			{
				r = GetFrontEndAccessoryPadding(accessory);
			}
			return r;
		}

		public bool HasAccessoryPadding(AccessoryType accessory)
		{
			return _AccessoryPaddingDictionary.ContainsKey(accessory);
		}

		public void SetAccessoryPadding(AccessoryType accessory, ThicknessF value)
		{
			// Replaces any padding already set for this accessory.
			_AccessoryPaddingDictionary[accessory] = value;
		}

		#endregion
	}
}
