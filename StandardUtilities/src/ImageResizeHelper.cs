using System;
using System.IO;

namespace StandardUtilities {
	/// <summary>
	/// This class provides the method to resize the image
	/// </summary>
	public static class ImageResizeHelper {
		/// <summary>
		/// Support cross platform image resize
		/// </summary>
		public static Func<object,int,int,bool,bool,object> ImgResizeMethod;
		/// <summary>
		/// All the handlers are set from outside at startup. The image is passed as object, so this
		/// library needs no imaging package.
		/// </summary>
		public static Func<object,int,int,object> GetThumbnailImageMethod;
		public static Func<byte[],object> ImgFromStreamMethod;
		public static Action<object,Stream,object> ImgToStreamMethod;
		public static Action<object> ImgDisposeMethod;
		public static Func<object,(int Width,int Height,object ImageFormat)> GetWidthHeightFormatMethod;

		/// <summary>
		/// The image resize method
		/// </summary>
		public static object ImgResize(object img,int newWidth,int newHeight,bool handleRatio,bool upScale) {
			// With no handler set, the resize and create methods return null, and the size method
			// returns (0, 0, null). The write and dispose methods then do nothing, so callers must
			// check for null.
			if (ImgResizeMethod == null) return null;
			return ImgResizeMethod(img,newWidth,newHeight,handleRatio,upScale);
		}
		/// <summary>
		/// Resize the image for thumbwidth, thumbheight
		/// </summary>
		public static object GetThumbnailImage(object img,int thumbWidth,int thumbHeight) {
			if (GetThumbnailImageMethod == null) return null;
			return GetThumbnailImageMethod(img,thumbWidth,thumbHeight);
		}
		/// <summary>
		/// Creates an Image from the byte data
		/// </summary>
		public static object ImgFromStream(byte[] imageData) {
			if (ImgFromStreamMethod == null) return null;
			return ImgFromStreamMethod(imageData);
		}
		public static (int Width, int Height, object ImageFormat) GetWidthHeightFormat(object img) {
			if (GetWidthHeightFormatMethod == null) return default((int,int,object));
			return GetWidthHeightFormatMethod(img);
		}
		public static void ImgToStream(object img,Stream stream,object imgFormat) {
			if (ImgToStreamMethod != null) ImgToStreamMethod(img,stream,imgFormat);
		}
		public static void ImgDispose(object img) {
			if (ImgDisposeMethod != null) ImgDisposeMethod(img);
		}
	}
}
