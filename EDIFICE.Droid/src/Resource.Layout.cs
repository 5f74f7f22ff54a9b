#pragma warning disable 1591

namespace EDIFICE.Droid
{
	/// <summary>
	/// The ids of the resources the code names that neither designer file holds: the tab and
	/// toolbar layouts (Resources/layout) and the lock icon of the demo escape button
	/// (Resources/drawable), numbered on after the designer's ids.
	/// </summary>
	public partial class Resource
	{
		public partial class Drawable
		{
			// aapt resource value: 0x7f02050d
			public const int icn_lock = 2130838797;
		}

		public partial class Layout
		{
			// aapt resource value: 0x7f040000
			public const int Tabbar = 2130968576;

			// aapt resource value: 0x7f040001
			public const int Toolbar = 2130968577;

			private Layout()
			{
			}
		}
	}
}
#pragma warning restore 1591
