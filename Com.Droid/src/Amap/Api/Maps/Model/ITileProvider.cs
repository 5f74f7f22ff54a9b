using Android.Runtime;

namespace Com.Amap.Api.Maps.Model {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amap.api.maps.model']/interface[@name='TileProvider']"
	[Register ("com/amap/api/maps/model/TileProvider", "", "Com.Amap.Api.Maps.Model.ITileProviderInvoker")]
	public partial interface ITileProvider : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model']/interface[@name='TileProvider']/method[@name='getTile' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("getTile", "(III)Lcom/amap/api/maps/model/Tile;", "GetGetTile_IIIHandler:Com.Amap.Api.Maps.Model.ITileProviderInvoker, ObtaRel.Droid")]
		global::Com.Amap.Api.Maps.Model.Tile GetTile (int p0, int p1, int p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model']/interface[@name='TileProvider']/method[@name='getTileHeight' and count(parameter)=0]"
		int TileHeight {
			// The Java getter getTileHeight binds to this get accessor, not the property. Its
			// name, the "()I" signature and the handler name must match the Java method and the
			// invoker, or Java calls will not reach a .NET implementation.
			[Register ("getTileHeight", "()I", "GetGetTileHeightHandler:Com.Amap.Api.Maps.Model.ITileProviderInvoker, ObtaRel.Droid")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model']/interface[@name='TileProvider']/method[@name='getTileWidth' and count(parameter)=0]"
		int TileWidth {
			// getTileWidth binds to this accessor the same way: "()I" means no arguments,
			// returning a Java int.
			[Register ("getTileWidth", "()I", "GetGetTileWidthHandler:Com.Amap.Api.Maps.Model.ITileProviderInvoker, ObtaRel.Droid")]
			get;
		}

	}
}
