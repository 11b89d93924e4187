/*
 * Converts a DXF file through DxfConverter into a caller's stream or a Base64 string, returning
 * the converter's id, or 0 when the file is missing.
 */
using System;
using System.IO;
using ModelConverter;

namespace BelviLix.Plugins
{
	public static class ModelHelper
	{
		public static int ToGmModel(string dxf, MemoryStream stream)
		{
			if (!File.Exists(dxf))
			{
				return 0;
			}

			DxfConverter conv = new DxfConverter(dxf);
			int gmId = conv.ConvertToGmModel(ref stream);

			// Rewinds so callers read from the start.
			stream.Position = 0;
			return gmId;
		}

		public static int ToGmModelString(string dxf, out string model)
		{
			model = string.Empty;
			if (!File.Exists(dxf))
			{
				return 0;
			}
			MemoryStream memStream = new MemoryStream();
			int gmId = ToGmModel(dxf, memStream);
			model = Convert.ToBase64String(memStream.ToArray());
			return gmId;
		}
	}
}
