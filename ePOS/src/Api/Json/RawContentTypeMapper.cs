using System.ServiceModel.Channels;

namespace ePOS.Api.Json
{
	/// <summary>
	/// Every request body reaches the operations as raw bytes, whatever its content type, so a JSON
	/// body is read by NewtonsoftWebHttpBehavior and a file body by an operation taking a Stream.
	/// </summary>
	public class RawContentTypeMapper : WebContentTypeMapper
	{
		public override WebContentFormat GetMessageFormatForContentType(string contentType)
		{
			return WebContentFormat.Raw;
		}
	}
}
