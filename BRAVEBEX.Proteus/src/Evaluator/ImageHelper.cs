/*
 * Loads image files named in a delimited list, optionally shrinks them, and pastes each one with
 * an annotation line into a rich-text control through the Windows clipboard. It returns the RTF
 * text or the path of a saved file. A second path re-encodes every file in a folder as JPEG at a
 * given quality, using the same fit-within-limits scaling, and reports counts and sizes.
 */
using System;
using System.IO;
using System.Drawing.Imaging;
using BRAVEBEX.Proteus.Configuration.Editors;

namespace BRAVEBEX.Proteus.Evaluator
{
	internal class ImageHelper
	{
		/// <summary>
		/// Uses defaults: a 500 by 700 size limit, the clipboard not preserved, the control cleared
		/// first, an annotation with index, name and size, and no saved file.
		/// </summary>
		public static string CopyPasteImageToRtfControl(object pRTFControl, string pImageFolder, string pImageFileNames, string pSeparator, string pFileFormatString)
		{
			return CopyPasteImageToRtfControl(pRTFControl, pImageFolder, pImageFileNames, pSeparator, pFileFormatString, "Image [Index]: [FormattedName] ([Width] x [Height])", 
			           500, 700,false, true, "", "", false);
		}
		
		/// <summary>
		/// Each name is trimmed and put in place of "[0]" in the file format, e.g. format
		/// "img_[0].png" with names "a; b" and separator ";" gives "img_a.png" and "img_b.png". Any
		/// exception outside the per-image loop is returned as its message in place of RTF or a
		/// path.
		/// </summary>
		public static string CopyPasteImageToRtfControl(object pRTFControl, string pImageFolder, string pImageFileNames, string pSeparator, string pFileFormatString,
		                                                string pAnnotationTextFormatString, int pMaxWidth, int pMaxHeight, bool pPreserveClipbord, bool pClearContentsFirst,
		                                               string pSaveFileName, string pSaveFileFormat, bool pSaveRelativePath)
		{
			try
			{
				QSRichTextControl _rtfControl = null;
				// Any other object, including null, makes the method build into a fresh control,
				// whose content reaches the caller only through the return value or a saved file.
				if(pRTFControl is QSRichTextControl) _rtfControl = (QSRichTextControl) pRTFControl;
				else _rtfControl = new QSRichTextControl();
				
				// The using block disposes only a control created here; a supplied control is
				// left to the caller.
				using(pRTFControl is QSRichTextControl ? null : _rtfControl)
				{

					string _fileFormat = pFileFormatString;
					if(String.IsNullOrEmpty(_fileFormat)) _fileFormat = "[0]";
					System.Windows.Forms.IDataObject preserveClip = null;
					// Every paste goes through the clipboard, so its earlier data object is
					// captured here and put back at the end.
					if(pPreserveClipbord) preserveClip = System.Windows.Forms.Clipboard.GetDataObject();
					if(pClearContentsFirst) _rtfControl.RichTextControl.ResetText();				
					System.Windows.Forms.Clipboard.Clear();
					// Each character of the separator is its own delimiter, so ", " splits on
					// commas and on spaces alike.
					string[] lFiles = pImageFileNames.Split(pSeparator.ToCharArray());
					int i = 1;
					
					foreach(string iFile in lFiles)
					{
						string _annotateText = pAnnotationTextFormatString;
						string lFile = _fileFormat.Replace("[0]", iFile.Trim());
						string lImagePath = Path.Combine(pImageFolder + "\\", lFile);
						System.Drawing.Image lImage = null;
						
						try
						{
							lImage = System.Drawing.Image.FromFile(lImagePath);
							if(pMaxWidth > 0 || pMaxHeight > 0)
							{
								System.Drawing.Image lOriginal = lImage;
								lImage = ScaleImage(lOriginal, pMaxWidth, pMaxHeight);
								lOriginal.Dispose();
							}
							
							System.Windows.Forms.Clipboard.SetImage(lImage);
							_rtfControl.RichTextControl.Paste();
							// A line break is pasted as text after each image so the next image or
							// annotation starts on its own line.
							System.Windows.Forms.Clipboard.SetText("\r\n");
							_rtfControl.RichTextControl.Paste();
						}
						catch
						{
							// A file that fails to load or paste swaps the annotation template for
							// an error line; the index still advances for it, so later entries
							// keep their list positions.
							_annotateText = "Image '" + lFile + "' could not be loaded...";
						}
						
						// With an empty template nothing is pasted for an entry, not even the
						// error line for a failed file.
						if(!String.IsNullOrEmpty(pAnnotationTextFormatString))
						{
							_annotateText = _annotateText.Replace("[Index]", i.ToString());
							_annotateText = _annotateText.Replace("[Name]", iFile);
							_annotateText = _annotateText.Replace("[FormattedName]", lFile);
							_annotateText = _annotateText.Replace("[Path]", pImageFolder);
							
							// Width and height are those of the scaled image; when no image was
							// loaded these placeholders are left as they are.
							if(lImage != null)
							{
								_annotateText = _annotateText.Replace("[Width]", lImage.Width.ToString());
								_annotateText = _annotateText.Replace("[Height]", lImage.Height.ToString());
							}
							
							System.Windows.Forms.Clipboard.SetText(_annotateText + "\r\n");
							_rtfControl.RichTextControl.Paste();
						}
						if(lImage != null) lImage.Dispose();
						i++;
					}
					
					// A QSRichTextEdit target receives the built RTF through its EditValue.
					if(pRTFControl is QSRichTextEdit) ((QSRichTextEdit)pRTFControl).EditValue = _rtfControl.RichTextControl.RtfText;
					System.Windows.Forms.Clipboard.Clear();
					if(pPreserveClipbord && preserveClip != null) System.Windows.Forms.Clipboard.SetDataObject(preserveClip);
					
					if(!String.IsNullOrEmpty(pSaveFileName))
					{
						string _saveFormat = pSaveFileFormat;
						string lFile = pSaveFileName.Replace("/", "\\");
						if(String.IsNullOrEmpty(_saveFormat)) _saveFormat = "Rtf";
						_rtfControl.SaveToFile(lFile, _saveFormat);
						// The image folder text is removed wherever it appears, e.g. folder C:\img
						// and save file C:\img\out.rtf give \out.rtf.
						if(pSaveRelativePath)
							lFile = lFile.Replace(pImageFolder, "");
						return lFile;
					}
					else
						return _rtfControl.RichTextControl.RtfText;
				}
			}
			catch(Exception ex)
			{
				return ex.Message;
			}
		} 

		// Scale an image using a giving max width and max height
		private static System.Drawing.Image ScaleImage(System.Drawing.Image pImage, int pMaxWidth, int pMaxHeight)
		{
		    // A limit of 0 leaves that side unbounded, and images already within the limits
		    // keep their size, e.g. 100x50 with limits 500x700 stays 100x50.
		    double ratioX = pMaxWidth > 0 ? (double)pMaxWidth / pImage.Width : 1;
		    double ratioY = pMaxHeight > 0 ? (double)pMaxHeight / pImage.Height : 1;
		    // The smaller ratio wins so both sides fit, e.g. 1000x500 with limits 500x700 gives
		    // ratios 0.5 and 1.4, so a ratio of 0.5 and a 500x250 result.
		    double ratio = Math.Min(1, Math.Min(ratioX, ratioY));
		
		    var newWidth = (int)(pImage.Width * ratio);
		    var newHeight = (int)(pImage.Height * ratio);
		
		    var newImage = new System.Drawing.Bitmap(newWidth, newHeight);
		
		    System.Drawing.Graphics.FromImage(newImage).DrawImage(pImage, 0, 0, newWidth, newHeight);
		    return newImage;
		}
		
		// Scale an image file using a giving max width and max height
		private static System.Drawing.Image ScaleImageFromFile(string pFileName, int pMaxWidth, int pMaxHeight)
		{
			// A missing file yields null rather than an exception; the source image is disposed
			// before returning, leaving only the newly drawn bitmap.
			if(File.Exists(pFileName))
			{
				using(System.Drawing.Image img =  System.Drawing.Image.FromFile(pFileName))
		    		return ScaleImage(img, pMaxWidth, pMaxHeight);
			}
			
	    	return null;
	    }
	    
		// Compress all images in a folder
	    public static string CompressImages(string pSourceFolder, string pDestFolder, int pQuality, int pMaxWidth, int pMaxHeight)
	    {
			int nSuccess = 0;
			int nFailed = 0;
			long llBeforeSize = 0;
			long llAfterSize = 0;
			string ret = "";
			string lDestFolder = pDestFolder;
			// Without a destination folder each output is written back over its source file under
			// the same name.
			if(String.IsNullOrEmpty(lDestFolder)) lDestFolder = pSourceFolder;

             // Every file in the folder is attempted, whatever its type, and each output keeps the
             // source name and extension while holding JPEG data.
             foreach (string lFile in System.IO.Directory.GetFiles(pSourceFolder))
             {
                 System.IO.FileInfo lFileInfo = new System.IO.FileInfo(lFile);
                 llBeforeSize += lFileInfo.Length;
                 string lSourceName = System.IO.Path.GetFileName(lFile);
                 string lDestName = System.IO.Path.Combine(lDestFolder, lSourceName);

                 try
                 {
                     SaveJpeg(lFile, lDestName, pQuality, pMaxWidth, pMaxHeight);
                     lFileInfo = new System.IO.FileInfo(lDestName);
                     llAfterSize += lFileInfo.Length;
                     nSuccess++;                     
                 }
                 catch (Exception ex)
                 {
                    // A failure asks the user whether to continue; No stops at once with the count
                    // so far, and Yes counts the file as failed and moves on.
                    System.Windows.Forms.DialogResult _dlgResult = System.Windows.Forms.MessageBox.Show("Error converting file '" + lSourceName + ". Continue conversion?\r\nError Message: " + ex.Message, 
					                                        	"Error occurred", 
					                                        	System.Windows.Forms.MessageBoxButtons.YesNo, 
					                                        	System.Windows.Forms.MessageBoxIcon.Error); 
                    if (_dlgResult == System.Windows.Forms.DialogResult.No)
						return "Terminated by user after " + nSuccess + " coversions.";
                    nFailed++;
                 }
             }
			
             ret = "Successful Conversions: " + nSuccess;
             if(nFailed > 0) ret += ", and Failed: " + nFailed;
             // Sizes are in millions of bytes rounded to whole numbers, e.g. 3,400,000 bytes
             // before is reported as 3.
             ret += ". Compression Stats: [Before = " + Math.Round(((double)llBeforeSize / 1000000), 0) + ", After = " + Math.Round(((double)llAfterSize / 1000000), 0) + "]";
             return ret;
	    }      
	    
	    // Make the process of saving a passed image with imposed compression and size really easy to call
		public static void SaveJpeg(string pSourcePath, string pDestPath, int pQuality, int pMaxWidth, int pMaxHeight)
		{
		    if(pQuality < 0 || pQuality > 100)
		      throw new ArgumentOutOfRangeException("quality must be between 0 and 100.");

			// Scaling is always applied here; a maximum of 0 leaves that side unbounded.
			using (System.Drawing.Image img = ScaleImageFromFile(pSourcePath, pMaxWidth, pMaxHeight))
			{
			    // Encoder parameter for image quality 
			    EncoderParameter qualityParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)pQuality);
			    // Jpeg image codec 
			    ImageCodecInfo  jpegCodec = GetEncoderInfo("image/jpeg");
			    EncoderParameters encoderParams = new EncoderParameters(1);
			    encoderParams.Param[0] = qualityParam;
			    img.Save(pDestPath, jpegCodec, encoderParams);
			}
		}
		
		private static ImageCodecInfo GetEncoderInfo(string mimeType)
		{
		    ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
		
		    for (int i = 0; i < encoders.Length; i++)
		    {
		        if (encoders[i].MimeType == mimeType)
		            return encoders[i];
		    }
		    return null;
		}
			    
	}
}
