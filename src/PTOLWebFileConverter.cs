/*
 * Converts a chosen .tol test database into a zip package for ParTest Online by rewriting its RTF
 * text fields as HTML. The Convert button runs three steps in order, and the && chain stops at the
 * first one that returns false. First the file is copied into a fresh working folder, together
 * with a version file. Next the RTF columns of the questions and QuesContents tables in that copy
 * are converted, and images are exported into the same folder. Last, the folder's files are zipped
 * beside the source. The copy step sets _AppDataPath, _ConvertedPtolFile and _ZipFile, which the
 * later steps read, so it must run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Win32;
using Renvivik.Rtf.Converter.Html;
using Renvivik.Rtf.Converter.Image;
using Renvivik.Rtf.Support;
using Renvivik.ZipFileArchive;
using VCG.Data;

namespace Renvivik.Rtf.Converters
{
	public partial class PTOLWebFileConverter : Window
	{
		/// <summary>
		/// Written as the Format version attribute in Converter.version, next to the assembly's
		/// informational version.
		/// </summary>
		private const string _ConversionFormatVersion = "1.0";
		/// <summary>
		/// Set only when the user presses Cancel in the error box of ConvertRtfTextToHtml;
		/// ConvertDbRtfFieldsToHtml clears it at the start and checks it after every field.
		/// </summary>
		private bool _StopConversion = false;
		/// <summary>
		/// Working folder, for example &lt;CommonApplicationData&gt;\Renvivik\ParTestOnline\Bio for
		/// Bio.tol; it holds the edited copy, the exported images and Converter.version, which are
		/// all zipped.
		/// </summary>
		private string _AppDataPath = "";
		private string _PtolFileToConvert = "";
		/// <summary>
		/// The copy that is edited, for example Bio_Web.tol inside _AppDataPath; the selected
		/// source file is never opened for writing.
		/// </summary>
		private string _ConvertedPtolFile = "";
		/// <summary>
		/// Zip placed in the source file's folder, for example C:\tests\Bio.tol gives
		/// C:\tests\Bio.zip.
		/// </summary>
		private string _ZipFile = "";
		/// <summary>
		/// Numbers the image name prefixes; reset to 1 per run and incremented on every call, even
		/// for blank text, so prefixes can skip numbers.
		/// </summary>
		private int _UniqueImageID = 1;

		public PTOLWebFileConverter()
		{
			InitializeComponent();
			this.lblProgress.Content = "";
		}

		public static void DoEvents()
		{
			// Invoking an empty delegate at Background priority blocks until the dispatcher has
			// handled higher-priority work such as rendering, so the label and progress bar
			// repaint while the long loops run on the UI thread.
			Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate{}));  
		}

		/// <summary>
		/// Returns the HTML for one field, or "" for blank text or after an error; it may also
		/// write image files into _AppDataPath.
		/// </summary>
		private string ConvertRtfTextToHtml(string rtfString)
		{
			string strConvertedHtml = "";
			string strImageFileNameFormat = "img{0:0000}-";
			// With _UniqueImageID 7 the prefix is "img0007-", so images from different fields get
			// distinct names in the shared folder.
			string strImageFileName = string.Format(strImageFileNameFormat, _UniqueImageID++);

			try
			{
				// Blank or whitespace-only text comes back as "", and the caller still stores it
				// and marks the row changed.
				if (string.IsNullOrWhiteSpace(rtfString))
				{
					return strConvertedHtml;
				}

				using (var ms = new MemoryStream())
				{
					// Encoding.Default is the system ANSI code page. The RTF text is turned back
					// into bytes with it, and read back with it, so the interpreter can read it
					// as a stream.
					byte[] rtfBytes = Encoding.Default.GetBytes(rtfString);
					ms.Write(rtfBytes, 0, rtfBytes.Length);
					ms.Seek(0, SeekOrigin.Begin);
					using (var sr = new StreamReader(ms, Encoding.Default))
					{
						// The prefix is placed before the adapter's default pattern, so every
						// exported image name starts with this field's prefix.
						string strGraphicsExportPath = strImageFileName + RtfVisualImageAdapter.DefaultFileNamePattern;
						var imageAdapter = new RtfVisualImageAdapter(strGraphicsExportPath, ImageFormat.Jpeg);
						var settings = new RtfImageConvertSettings(imageAdapter);
						settings.ScaleImage = true;
						// Images go into the working folder, which is why they end up in the zip
						// next to the database copy.
						settings.ImagesPath = _AppDataPath;
						var converter = new RtfImageConverter(settings);
						// Building the document passes the RTF through the image converter, so
						// images are exported here, before any HTML is produced.
						var doc = RtfInterpreterTool.BuildDoc(sr, converter);

						// The same adapter instance is reused, so the HTML step uses the same file
						// name pattern as the image export.
						var htmlSettings = new RtfHtmlConvertSettings(imageAdapter);
						htmlSettings.ConvertScope = RtfHtmlConvertScope.NoneIndentLeft;
						var htmlConverter = new RtfHtmlConverter(doc, htmlSettings);
						strConvertedHtml = htmlConverter.Convert();
					}
				}
			}
			catch (Exception exception)
			{
				// OK continues with "" as this field's value, so the field is saved empty; Cancel
				// sets the flag that makes the caller stop.
				var sb = new StringBuilder("");
				sb.AppendLine("Error converting the RTF text to HTML.");
				sb.AppendLine("The test questions that failed will not display properly in ParTest online.");
				sb.Append("Press Cancel to stop converting the rest of the file.  ");
				sb.AppendLine("Retry after correcting the errors.");
				sb.Append(Environment.NewLine);
				sb.AppendLine("Error details:");
				sb.Append(exception.Message);
				var result = MessageBox.Show(this, sb.ToString(), this.Title, MessageBoxButton.OKCancel, MessageBoxImage.Error);
				if (result == MessageBoxResult.Cancel)
				{
					_StopConversion = true;
				}
			}
			return strConvertedHtml;
		}

		/// <summary>
		/// Returns false when the user declines either overwrite or when any step throws; both
		/// prompts default to Yes.
		/// </summary>
		private bool CopyPtolFileToWebFile()
		{
			try
			{
				string sourceFolder = System.IO.Path.GetDirectoryName(_PtolFileToConvert);
				string extension = System.IO.Path.GetExtension(_PtolFileToConvert);
				string filename = System.IO.Path.GetFileNameWithoutExtension(_PtolFileToConvert);
				// SpecialFolderOption.Create makes the common application data folder if it is
				// missing.
				string appDataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData, System.Environment.SpecialFolderOption.Create);

				appDataFolder = System.IO.Path.Combine(appDataFolder, "Renvivik", "ParTestOnline");
				System.IO.Directory.CreateDirectory(appDataFolder);
				_AppDataPath = System.IO.Path.Combine(appDataFolder, filename);
				if (System.IO.Directory.Exists(_AppDataPath))
				{
					var sb = new StringBuilder("");
					sb.Append("The converted test file already exists in folder: ");
					sb.AppendLine(_AppDataPath);
					sb.Append("Do you wish to overwrite it?");
					MessageBoxResult result = MessageBox.Show(sb.ToString(), "Confirm File Overwrite", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
					if (result == MessageBoxResult.No)
					{
						return false;
					}
					// Deletes the whole previous working folder, images included, so stale files
					// from an older run are not zipped.
					System.IO.Directory.Delete(_AppDataPath, true);
				}
				System.IO.Directory.CreateDirectory(_AppDataPath);

				_ConvertedPtolFile = System.IO.Path.Combine(_AppDataPath, filename + "_Web" + extension);
				_ZipFile = System.IO.Path.Combine(sourceFolder, filename + ".zip");
				if (System.IO.File.Exists(_ZipFile))
				{
					var sb = new StringBuilder("");
					sb.Append("The Zip file: ");
					sb.Append(_ZipFile);
					sb.AppendLine(" already exists.");
					sb.Append("Do you wish to overwrite it?");
					MessageBoxResult result = MessageBox.Show(sb.ToString(), "Confirm File Overwrite", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
					if (result == MessageBoxResult.No)
					{
						return false;
					}
					// Removed here because CreateZipFile opens the zip with FileMode.CreateNew,
					// which fails if the file exists.
					System.IO.File.Delete(_ZipFile);
				}

				// The overwrite flag is true, but the folder has just been recreated empty, so the
				// target does not exist at this point.
				System.IO.File.Copy(_PtolFileToConvert, _ConvertedPtolFile, true);
				
				//Create a file that displays the version of the converter and user file format for tracking purposes.
				CreateVersionFile();

				return true;
			}
			catch (Exception exception)
			{
				StringBuilder sb = new StringBuilder("");
				sb.Append("Error copying file ");
				sb.AppendLine(_PtolFileToConvert);
				sb.Append("to ");
				sb.Append(_ConvertedPtolFile);
				sb.AppendLine(".");
				sb.AppendLine("Retry after correcting the error condition.");
				sb.Append(Environment.NewLine);
				sb.AppendLine("Error details:");
				sb.Append(exception.Message);

				MessageBox.Show(this, sb.ToString(), this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
				return false;
			}
		}

		/// <summary>
		/// Writes a small XML file, for example &lt;Converter version="x"&gt;…&lt;/Converter&gt;
		/// followed by &lt;Format version="1.0" /&gt;. StreamWriter overwrites any existing file.
		/// </summary>
		private void CreateVersionFile()
		{
			string versionFile = System.IO.Path.Combine(_AppDataPath, "Converter.version");

			//Obtain the informational version attribute to uniquely identify the converter.
			//Windows systems will display the FileVersion number which needn't be unique.
			var myAssembly = Assembly.GetExecutingAssembly();
			// Reading the version throws if the assembly has no informational version attribute.
			// That exception is caught by the caller's handler and reported as a copy error.
			var myVersionAttribute = (AssemblyInformationalVersionAttribute)Attribute.GetCustomAttribute(myAssembly, typeof(AssemblyInformationalVersionAttribute));
			string converterVers = myVersionAttribute.InformationalVersion;

			StringBuilder sb = new StringBuilder("");
			sb.AppendLine("<?xml version=\"1.0\"?>");
			sb.AppendLine("<Version>");
			sb.Append("<Converter version=\"");
			sb.Append(converterVers);
			sb.AppendLine("\">ParTest Online Web File Converter</Converter>");
			sb.Append("<Format version=\"");
			sb.Append(_ConversionFormatVersion);
			sb.AppendLine("\" />");
			sb.AppendLine("</Version>");

			using (System.IO.StreamWriter writer = new StreamWriter(versionFile))
			{
				writer.Write(sb.ToString());
			}
		}

		/// <summary>
		/// Runs two passes with the same pattern. Each pass fills a DataSet, converts every
		/// non-null RTF field in each row, marks the changed rows Modified, and writes them back
		/// with the adapter's UpdateCommand. It returns false on cancel or error.
		/// </summary>
		private bool ConvertDbRtfFieldsToHtml()
		{
			lblProgress.Content = "Step 1 of 3) Converting questions...";
			prgConversion.Value = 0;
			_StopConversion = false;
			_UniqueImageID = 1;
			// Opens the edited copy, never the source; the finally block closes it on every exit,
			// including the early returns after a cancel.
			OleDbConnection cn = (OleDbConnection)DataAccessFactory.CreateConnection(_ConvertedPtolFile);
			try
			{
				cn.Open();
				StringBuilder sb = new StringBuilder("");
				DataSet ds = new DataSet();
				OleDbCommand cmd = (OleDbCommand)DataAccessFactory.CreateCommand();
				cmd.CommandText = "SELECT test_ques_no, match_index, ques_contents, ques_explain, ques_reference FROM questions";
				cmd.Connection = cn;

				sb.Clear();
				sb.Append("UPDATE questions SET ");
				sb.Append("ques_contents = @Contents, ");
				sb.Append("ques_explain = @Explanation, ");
				sb.Append("ques_reference = @Reference ");
				sb.Append("WHERE test_ques_no = @TestNumber AND match_index = @MatchIndex");
				OleDbCommand cmdUpdate = (OleDbCommand)DataAccessFactory.CreateCommand();
				cmdUpdate.CommandText = sb.ToString();
				cmdUpdate.Connection = cn;
				// OleDb binds parameters by position, not name, so the Add order must match the
				// placeholder order in the SQL. Each parameter takes its value from the named
				// column of the row being updated.
				cmdUpdate.Parameters.Add("@Contents", OleDbType.VarChar, 0, "ques_contents");
				cmdUpdate.Parameters.Add("@Explanation", OleDbType.VarChar, 0, "ques_explain");
				cmdUpdate.Parameters.Add("@Reference", OleDbType.VarChar, 0, "ques_reference");
				// The key parameters come last because the WHERE clause comes after the SET list.
				cmdUpdate.Parameters.Add("@TestNumber", OleDbType.Integer, 4, "test_ques_no");
				cmdUpdate.Parameters.Add("@MatchIndex", OleDbType.Integer, 4, "match_index");

				var da = DataAccessFactory.CreateDataAdapter();
				da.SelectCommand = cmd;
				da.UpdateCommand = cmdUpdate;
				da.Fill(ds);

				int iCount = 0;
				foreach (DataRow dr in ds.Tables[0].Rows)
				{
					bool recordChanged = false;
					// Starts an edit so the field assignments below can be ended or discarded
					// together.
					dr.BeginEdit();
					if (dr["ques_contents"] != System.DBNull.Value)
					{
						string txt = dr["ques_contents"].ToString();
						string html = ConvertRtfTextToHtml(txt);
						dr["ques_contents"] = html;
						recordChanged = true;
						if (_StopConversion)
						{
							return false;
						}
					}

					if (dr["ques_explain"] != System.DBNull.Value)
					{
						string txt = dr["ques_explain"].ToString();
						string html = ConvertRtfTextToHtml(txt);
						dr["ques_explain"] = html;
						recordChanged = true;
						if (_StopConversion)
						{
							return false;
						}
					}

					if (dr["ques_reference"] != System.DBNull.Value)
					{
						string txt = dr["ques_reference"].ToString();
						string html = ConvertRtfTextToHtml(txt);
						dr["ques_reference"] = html;
						recordChanged = true;
						if (_StopConversion)
						{
							return false;
						}
					}
					if (recordChanged)
					{
						// AcceptChanges ends the edit and makes the HTML both the original and the
						// current value. SetModified then flags the row so that da.Update sends
						// the UPDATE; without it the row would be Unchanged and skipped. The key
						// columns are not edited, so the WHERE clause still matches.
						dr.AcceptChanges();
						dr.SetModified();
					}
					else
					{
						// Rows with all three fields null stay Unchanged, so Update issues no
						// statement for them.
						dr.CancelEdit();
						dr.RejectChanges();
					}

					// Casting to double first avoids integer division; row 3 of 12 gives 3 / 12 *
					// 100 = 25. An empty table never enters the loop, so there is no division by
					// zero.
					prgConversion.Value = (double)++iCount / ds.Tables[0].Rows.Count * 100;
					DoEvents();
				}
				// Rows are written only here, after the loop, so returning on cancel writes none
				// of this table's converted rows.
				da.Update(ds);

				lblProgress.Content = "Step 2 of 3) Converting question responses...";
				prgConversion.Value = 0;
				DoEvents();

				DataSet ds2 = new DataSet();

				sb.Clear();
				sb.Append("SELECT bank_index, obj_index, ques_index, data_type, ");
				sb.Append("Choice_A, Choice_B, Choice_C, Choice_D, Choice_E, ");
				sb.Append("Choice_F, Choice_G, Choice_H, Choice_I, Choice_J, ");
				sb.Append("Choice_K, Choice_L, Choice_M, Choice_N, Choice_O, ");
				sb.Append("Choice_P, Choice_Q, Choice_R, Choice_S, Choice_T, ");
				sb.Append("Choice_U, Choice_V, Choice_W, Choice_X, Choice_Y, Choice_Z FROM QuesContents");
				OleDbCommand cmd2 = (OleDbCommand)DataAccessFactory.CreateCommand();
				cmd2.CommandText = sb.ToString();
				cmd2.Connection = cn;

				sb.Clear();
				sb.Append("UPDATE QuesContents SET ");
				sb.Append("Choice_A = @A, Choice_B = @B, Choice_C = @C, Choice_D = @D, Choice_E = @E, ");
				sb.Append("Choice_F = @F, Choice_G = @G, Choice_H = @H, Choice_I = @I, Choice_J = @J, ");
				sb.Append("Choice_K = @K, Choice_L = @L, Choice_M = @M, Choice_N = @N, Choice_O = @O, ");
				sb.Append("Choice_P = @P, Choice_Q = @Q, Choice_R = @R, Choice_S = @S, Choice_T = @T, ");
				sb.Append("Choice_U = @U, Choice_V = @V, Choice_W = @W, Choice_X = @X, Choice_Y = @Y, Choice_Z = @Z ");
				sb.Append("WHERE bank_index = @Bank AND obj_index = @Objective AND ques_index = @Question AND data_type = @DataType");
				OleDbCommand cmdUpdate2 = (OleDbCommand)DataAccessFactory.CreateCommand();
				cmdUpdate2.CommandText = sb.ToString();
				cmdUpdate2.Connection = cn;

				// Adds @A to @Z in the same order as the SET list, so each placeholder binds to
				// its matching Choice_ column.
				for (char c = 'A'; c <= 'Z'; c++)
				{
					string paramName = "@" + c;
					string colName = "Choice_" + c;
					cmdUpdate2.Parameters.Add(paramName, OleDbType.VarChar, 0, colName);
				}
				// Added after the 26 choice parameters to match the WHERE clause's order: bank,
				// objective, question, data type.
				cmdUpdate2.Parameters.Add("@Bank", OleDbType.Integer, 4, "bank_index");
				cmdUpdate2.Parameters.Add("@Objective", OleDbType.Integer, 4, "obj_index");
				cmdUpdate2.Parameters.Add("@Question", OleDbType.Integer, 4, "ques_index");
				cmdUpdate2.Parameters.Add("@DataType", OleDbType.Integer, 4, "data_type");

				var da2 = DataAccessFactory.CreateDataAdapter();
				da2.SelectCommand = cmd2;
				da2.UpdateCommand = cmdUpdate2;
				da2.Fill(ds2);

				iCount = 0;
				foreach (DataRow dr in ds2.Tables[0].Rows)
				{
					bool recordChanged = false;
					dr.BeginEdit();

					// Converts every non-null choice column; a cancel in any one of them ends the
					// whole method.
					for (char c = 'A'; c <= 'Z'; c++)
					{
						string colName = "Choice_" + c;

						if (dr[colName] != System.DBNull.Value)
						{
							string txt = dr[colName].ToString();
							string html = ConvertRtfTextToHtml(txt);
							dr[colName] = html;
							recordChanged = true;
							if (_StopConversion)
							{
								return false;
							}
						}
					}

					if (recordChanged)
					{
						dr.AcceptChanges();
						dr.SetModified();
					}
					else
					{
						dr.CancelEdit();
						dr.RejectChanges();
					}

					prgConversion.Value = (double)++iCount / ds2.Tables[0].Rows.Count * 100;
					DoEvents();
				}
				// Writes this table's modified rows once the loop has finished.
				da2.Update(ds2);

				prgConversion.Value = 0;
				return true;
			}
			catch (Exception exception)
			{
				StringBuilder sb = new StringBuilder("");
				sb.AppendLine("Error converting database fields.");
				sb.AppendLine("Retry after correcting the error condition.");
				sb.Append(Environment.NewLine);
				sb.AppendLine("Error details:");
				sb.Append(exception.Message);

				MessageBox.Show(this, sb.ToString(), this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
				return false;
			}
			finally
			{
				// Runs after success, failure and cancel alike, so the copy is closed before the
				// zip step or a retry.
				cn.Close();
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
		}

		/// <summary>
		/// Packs the files directly inside _AppDataPath into _ZipFile with Deflate compression;
		/// subfolders are not enumerated. Returns false on any exception.
		/// </summary>
		private bool CreateZipFile()
		{
			try
			{
				lblProgress.Content = "Step 3 of 3) Compressing files...";
				DoEvents();

				// CreateNew throws if the zip exists; the copy step has already confirmed and
				// deleted any earlier one.
				using (ZipArchive zipTol = ZipArchive.OpenOnFile(_ZipFile, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None, false))
				{
					DirectoryInfo di = new DirectoryInfo(_AppDataPath);
					foreach (FileInfo fi in di.EnumerateFiles())
					{
						//We don't need to compress the lock file
						if (!fi.Extension.Equals(".ldb", StringComparison.CurrentCultureIgnoreCase))
						{
							var zfi = zipTol.AddFile(fi.Name, ZipArchive.CompressionMethodEnum.Deflated, ZipArchive.DeflateOptionEnum.Normal);
							// Each file's bytes are streamed into its zip entry, and both streams
							// are disposed before the next file.
							using (var fileInZip = zfi.GetStream(FileMode.Open, FileAccess.ReadWrite))
							using (var docStream = new FileStream(fi.FullName, FileMode.Open))
							{
								docStream.CopyTo(fileInZip);
							}
						}
					}
				}
				return true;
			}
			catch (Exception exception)
			{
				StringBuilder sb = new StringBuilder("");
				sb.Append("Error creating Zip file ");
				sb.AppendLine(_ConvertedPtolFile);
				sb.AppendLine("Retry after correcting the error condition.");
				sb.Append(Environment.NewLine);
				sb.AppendLine("Error details:");
				sb.Append(exception.Message);

				MessageBox.Show(this, sb.ToString(), this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
				return false;
			}
		}

		/// <summary>
		/// Runs the three steps with a wait cursor and the Convert button disabled. After success
		/// the button stays disabled until Browse selects a file again.
		/// </summary>
		private void btnConvert_Click(object sender, RoutedEventArgs e)
		{
			// Kept so the cursor in place before the click can be restored at the end.
			Cursor priorCursor = Mouse.OverrideCursor;
			if (Mouse.OverrideCursor != Cursors.Wait)
			{
				Mouse.OverrideCursor = Cursors.Wait;
				Mouse.UpdateCursor();
			}
			btnConvert.IsEnabled = false;
			if (CopyPtolFileToWebFile() && ConvertDbRtfFieldsToHtml() && CreateZipFile())
			{
				lblProgress.Content = "Conversion complete.";

				try
				{
					// The working folder is needed only to build the zip; if deleting it fails,
					// only the success message changes.
					System.IO.Directory.Delete(_AppDataPath, true);

					StringBuilder sb = new StringBuilder("");
					sb.Append("The conversion completed successfully.  ");
					sb.AppendLine("The compressed ZIP file is ready to import into ParTest Online.");
					sb.Append("The file is located at ");
					sb.Append(_ZipFile);
					MessageBox.Show(this, sb.ToString(), this.Title, MessageBoxButton.OK, MessageBoxImage.Information);
				}
				catch (Exception exception)
				{
					StringBuilder sb = new StringBuilder("");
					sb.Append("The conversion completed successfully.  ");
					sb.AppendLine("The compressed ZIP file is ready to import into ParTest Online.");
					sb.Append("The file is located at ");
					sb.AppendLine(_ZipFile);
					sb.Append(Environment.NewLine);
					sb.AppendLine("However, cleanup failed to delete the temporary working folder:");
					sb.AppendLine(_AppDataPath);
					sb.Append(Environment.NewLine);
					sb.AppendLine("Error details:");
					sb.Append(exception.Message);

					MessageBox.Show(this, sb.ToString(), this.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
				}
			}
			else
			{
				// A failed, declined or cancelled step leaves the button ready to try again.
				btnConvert.IsEnabled = true;
			}
			// Resets the bar on every outcome; the step methods can leave it part-filled when they
			// stop early.
			prgConversion.Value = 0;
			if (Mouse.OverrideCursor != priorCursor)
			{
				Mouse.OverrideCursor = priorCursor;
				Mouse.UpdateCursor();
			}
		}

		/// <summary>
		/// Clears the old selection and status, then enables Convert only when a file is picked.
		/// </summary>
		private void btnBrowse_Click(object sender, RoutedEventArgs e)
		{
			textBox.Text = "";
			txtTolFile.Text = "";
			lblProgress.Content = "";

			OpenFileDialog dlg = new OpenFileDialog();
			dlg.AddExtension = true;
			dlg.CheckFileExists = true;
			dlg.CheckPathExists = true;
			// With AddExtension set, a typed name without an extension gets .tol appended.
			dlg.DefaultExt = "tol";
			dlg.Filter = "tol files (*.tol)|*.tol|All files (*.*)|*.*";
			dlg.Multiselect = false;
			dlg.Title = "Select Test File";
			if (dlg.ShowDialog() == true)
			{
				_PtolFileToConvert = dlg.FileName;
				txtTolFile.Text = _PtolFileToConvert;
				btnConvert.IsEnabled = true;
			}
		}

		private void btnClose_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
	}
}
