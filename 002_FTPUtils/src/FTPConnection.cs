using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Threading;
using FTPUtils.Utils;

namespace FTPUtils
{
	/// <summary>
	/// Holds only connection settings, with no open session between calls, so every method opens
	/// and closes its own request and response.
	/// </summary>
	public class FTPConnection
	{
		/// <summary>
		/// Marks a wildcard file name such as "*.log" in Delete and in the file existence check.
		/// </summary>
		private const char m_asteriskChar = '*';

		/// <summary>
		/// When set together with the matching user name, GetCredentials replaces the password with
		/// a one-time password before each request.
		/// </summary>
		private bool m_useOTP;
		private bool m_usePassive;
		private string m_IP = string.Empty;
		private string m_userName = string.Empty;
		private string m_password = string.Empty;

		/// <summary>
		/// Applied only to the upload and download requests as both Timeout and ReadWriteTimeout;
		/// the other requests keep the FtpWebRequest defaults.
		/// </summary>
		private int m_defaultTimeout = ((60 * 1000) * 15 ); // 900000 ms = 15 minutes
		/// <summary>
		/// Applied only by CheckConnection.
		/// </summary>
		private int m_checkConnectionTimeout = ((60 * 1000) * 5); // 300000 ms = 5 minutes

		/// <summary>
		/// Only stores the settings; no network traffic happens until a method is called.
		/// </summary>
		public FTPConnection(string HostIP, string userName, string password, bool useOTP)
		{
			m_IP = HostIP;
			m_userName = userName;
			m_password = password;
			m_useOTP = useOTP;
		}

		/// <summary>
		/// Splits at the last backslash and keeps the backslash on the folder: "d:\logs\a.txt"
		/// gives "d:\logs\" and "a.txt", while "d:\logs\" gives an empty file name, which Exist
		/// reads as a directory request.
		/// </summary>
		private void ParseFilePath(string originalPath, out string folderPath, out string fileName)
		{
			try
			{
				folderPath = string.Empty;
				fileName = string.Empty;
				int index = originalPath.LastIndexOf("\\");
				if (index != -1)
				{
					folderPath = originalPath.Substring(0, index + 1);
					fileName = originalPath.Substring(index + 1, originalPath.Length - (index + 1));
				}
				else
				{
					// A path without a backslash is rejected; the catch below prefixes this
					// message, so callers see both texts.
					throw new Exception("File path syntax not valid. Use absolute paths with backslashes only.");
				}
			}
			catch (Exception ex)
			{
				throw new Exception("Failed to parse file path. " + ex.Message);
			}
		}

		/// <summary>
		/// Applies the dot rule: "sub" counts as a directory and "a.txt" does not, so a directory
		/// named "v1.2" is treated as a file. The result is also appended to the caller's log.
		/// </summary>
		private bool IsDirectory(string path, ref string log)
		{
			try
			{
				log += " Is " + path + " directory ... ";
				// Directories do not have .-chars
				if (path.Contains("."))
				{
					log += "NO\n";
					return false;
				}
				else
				{
					log += "YES\n";
					return true;
				}
			}
			catch (Exception ex)
			{
				throw new Exception("Failed to check if " + path + " is directory. " + ex.Message);
			}
		}

		/// <summary>
		/// Percent-encodes the separators so the whole Windows path sits in the URI path. For
		/// example, "d:\a.b" becomes "d%3A%5Ca%2Eb": ':' becomes %3A, '\' becomes %5C and '.'
		/// becomes %2E, while letters pass through unchanged.
		/// </summary>
		private string FilePathToUri(string filePath)
		{
			try
			{
				// An empty path yields an empty URI path, which makes the request target the
				// host's starting directory.
				if (filePath.Equals(string.Empty))
					return string.Empty;
				string fileUri = string.Empty;
				foreach (char ch in filePath)
				{
					switch (ch)
					{
						case '.': fileUri += "%2E"; break;
						case ':': fileUri += "%3A"; break;
						case '\\': fileUri += "%5C"; break;
						case '/': fileUri += "%2F"; break;
						case '-': fileUri += "%2D"; break;
						default: fileUri += ch; break;
					}
				}
				return fileUri;
			}
			catch (Exception ex)
			{
				throw new Exception("Failed to convert file path " + filePath + " to URI. " + ex.Message);
			}
		}

		/// <summary>
		/// Returns everything after the last dot, so "a.tar.gz" gives "gz". With no dot,
		/// LastIndexOf gives -1, index becomes 0, and the whole name is returned.
		/// </summary>
		private string GetFileExtension(string fileName)
		{
			try
			{
				int index = fileName.LastIndexOf('.') + 1;
				return fileName.Substring(index, fileName.Length - index);
			}
			catch (Exception ex)
			{
				throw new Exception("Failed to get file extension from file name " + fileName + ". " + ex.Message);
			}
		}

		/// <summary>
		/// Lists dirPath and scans the returned names. A plain name must match one line exactly. A
		/// name starting with '*' matches any non-directory entry with the same extension, so
		/// "*.log" is found by "a.log" but not by a folder named "log".
		/// </summary>
		private bool FileExist(string dirPath, string fileName, out string log)
		{
			string filePath = Path.Combine(dirPath, fileName);
			try
			{
				bool fileExist = false;
				string fileExtension = string.Empty;
				log = " Trying to resolve " + filePath + " existence.\n";

				// Indexing the first character assumes a non-empty name, which Exist guarantees
				// because it calls DirExist for an empty name.
				if (fileName[0].Equals(m_asteriskChar))
				{
					fileExtension = GetFileExtension(fileName);
					log += " Searching for " + fileExtension + " files from the directory " + dirPath + ".";
				}

				UriBuilder uriPath = new UriBuilder();
				uriPath.Scheme = Uri.UriSchemeFtp;
				uriPath.Host = m_IP;
				uriPath.Path = FilePathToUri(dirPath);

				FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(uriPath.Uri);
				
				ftpRequest.Credentials = GetCredentials();
				ftpRequest.KeepAlive = false;
				ftpRequest.Method = WebRequestMethods.Ftp.ListDirectory;
				ftpRequest.UseBinary = true;
				ftpRequest.Proxy = null;

				ftpRequest.UsePassive = m_usePassive;

				FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
				if (ftpResponse == null)
				{
					throw new Exception("Ftp response was null.");
				}
				log += " Host response: " + ftpResponse.StatusDescription + "\n";

				Stream responseStream = null;
				StreamReader reader = null;
				try
				{
					responseStream = ftpResponse.GetResponseStream();
					if (responseStream ==null)
					{
						throw new Exception("Response stream was null.");
					}
					reader = new StreamReader(responseStream, Encoding.UTF8);
					if (reader != null)
					{
						// Stops at the first match; the remaining lines are left unread before the
						// stream is closed.
						for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
						{
							if (fileExtension.Equals(string.Empty))
							{
								if (line.Equals(fileName))
								{
									fileExist = true;
									break;
								}
							}
							else
							{
								if (!IsDirectory(line, ref log) && GetFileExtension(line).Equals(fileExtension))
								{
									fileExist = true;
									break;
								}
							}
						}
						if (fileExist)
						{
							log += " Requested file found.\n";
						}
						else
						{
							log += " Requested file not found.\n";
						}
					}
				}
				finally
				{
					// Closes in reverse order of opening, so reader, stream and response are
					// released even when the scan throws.
					if (reader != null)
						reader.Close();
					if (responseStream != null)
						responseStream.Close();
					if (ftpResponse != null)
						ftpResponse.Close();
				}
				log += filePath + " existence resolved successfully.\n";
				return fileExist;
			}
			catch (Exception ex)
			{
				throw new Exception("Failed to check file " + filePath + " existence. " + ex.Message);
			}
		}

		/// <summary>
		/// Uses a listing request as the probe: a response means the directory exists, and FTP
		/// status 550 (ActionNotTakenFileUnavailable) means it does not. Any other failure is
		/// thrown, wrapped with the directory name.
		/// </summary>
		private bool DirExist(string dirPath, out string log)
		{
			try
			{
				log = " Trying to resolve directory " + dirPath + " existence.\n";

				UriBuilder uriPath = new UriBuilder();
				uriPath.Scheme = Uri.UriSchemeFtp;
				uriPath.Host = m_IP;
				uriPath.Path = FilePathToUri(dirPath);

				FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(uriPath.Uri);
				ftpRequest.Credentials = GetCredentials();
				ftpRequest.KeepAlive = false;
				ftpRequest.Method = WebRequestMethods.Ftp.ListDirectory;
				ftpRequest.UseBinary = true;
				ftpRequest.Proxy = null;

				ftpRequest.UsePassive = m_usePassive;
	
				FtpWebResponse ftpResponse = null;
				try
				{
					ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
				}
				catch (WebException ex)
				{
					// A WebException with no response, such as a timeout, is rethrown below.
					if (ex.Response != null)
					{
						FtpWebResponse response = (FtpWebResponse)ex.Response;
						if (response == null)
						{
							throw new Exception("Ftp response was null.");
						}

						FtpStatusCode statusCode = response.StatusCode;
						// Only 550 is read as "not found"; other statuses such as login failures
						// must not be mistaken for a missing directory.
						if (statusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
						{
							log += " Host response: " + response.StatusDescription + "\n";
							log += " Directory " + dirPath + " was not found.\n";
							response.Close();
							return false;
						}
						else
						{
							response.Close();
							throw new Exception("Failed to get list directory. Host response: " + response.StatusDescription);
						}
					}
					throw;
				}
				if (ftpResponse != null)
					ftpResponse.Close();
				log += " Directory " + dirPath + " found.\n";
				return true;
			}
			catch (Exception ex)
			{
				throw new Exception("Failed to check directory " + dirPath + " existence. " + ex.Message);
			}
		}

		/// <summary>
		/// Called once per request. When the user name equals the fixed account name and OTP is
		/// enabled, a new one-time password is made for this host and overwrites m_password. The
		/// password given to the constructor is therefore lost after the first request.
		/// </summary>
		private NetworkCredential GetCredentials()
		{
			if (m_userName == "FACTORY" && m_useOTP)
			{
				m_password = TigerAuthUtils.TigerAuthUtilsFactory.GetOTPUtils(m_userName).CreateOTP(m_IP);
			}
			return new NetworkCredential(m_userName, m_password);
		}

		/// <summary>
		/// Returns false instead of throwing; the host status and any text from the response stream
		/// go to the log.
		/// </summary>
		private bool DeleteFile(string path, ref string log)
		{
			// Each operation that contacts the host starts with a 500 ms pause, so back-to-back
			// calls, such as the many deletes in a recursive removal, are spaced out.
			System.Threading.Thread.Sleep(500);
			log += " Trying to delete " + path + ".\n";
			try
			{
				UriBuilder uriPath = new UriBuilder();
				uriPath.Scheme = Uri.UriSchemeFtp;
				uriPath.Host = m_IP;
				uriPath.Path = FilePathToUri(path);

				FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(uriPath.Uri);
				
				ftpRequest.Credentials = GetCredentials();
				ftpRequest.KeepAlive = false;
				ftpRequest.Method = WebRequestMethods.Ftp.DeleteFile;
				ftpRequest.UseBinary = true;
				ftpRequest.Proxy = null;

				ftpRequest.UsePassive = m_usePassive;
	
				FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
				log += " Host response: " + ftpResponse.StatusDescription + "\n";
				Stream stream = null;
				StreamReader reader = null;
				try
				{
					stream = ftpResponse.GetResponseStream();
					reader = new StreamReader(stream, Encoding.UTF8);
					if (reader != null)
					{
						string delResponse = reader.ReadToEnd();
						if (!string.IsNullOrEmpty(delResponse))
						{
							log += " Host response stream: " + delResponse + "\n";
						}
					}
				}
				finally
				{
					if (reader != null)
						reader.Close();
					if (stream != null)
						stream.Close();
					if (ftpResponse != null)
						ftpResponse.Close();
				}
				log += path + " deleted successfully.\n";
			}
			catch (Exception ex)
			{
				// The failure reason is kept only in the log; callers such as DeleteFiles add
				// their own message when they see false.
				log += " FTP delete file failed. " + ex.Message + "\n";
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Deletes only the entries with a dot in the name and the given extension (any extension
		/// for "*"). Subfolders are left alone. Stops at the first failed delete.
		/// </summary>
		private bool DeleteFiles(string path, string fileExtension, ref string log)
		{
			try
			{
				// Get files
				string[] fileList = null;
				if (!GetDirectoryListing(path, ref fileList, ref log))
				{
					throw new Exception("Failed to get directory listing from " + path);
				}

				foreach (string file in fileList)
				{
					// The dot check drops folders and the empty entry an empty listing yields. For
					// example, with extension "log", "a.log" is deleted while "a.txt", "logs" and
					// "" are skipped.
					if (file.Contains(".") && (fileExtension == "*" || GetFileExtension(file).Equals(fileExtension)))
					{
						// Path.Combine adds the backslash only when needed, so "d:\logs" and
						// "a.log" give "d:\logs\a.log".
						string target = Path.Combine(path, file);
						if (!DeleteFile(target, ref log))
						{
							throw new Exception("Failed to delete file " + target);
						}
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				log += "Failed to delete multiple files. " + ex.Message;
				return false;
			}
		}

		/// <summary>
		/// Sends a remove-directory request, which succeeds only for an empty folder;
		/// DeleteDirectoriesRecursively empties it first.
		/// </summary>
		private bool DeleteDirectory(string path, ref string log)
		{
			System.Threading.Thread.Sleep(500);
			log += " Trying to delete " + path + ".\n";
			try
			{
				// Drops one trailing backslash so the target ends at the folder name: "d:\tmp\"
				// becomes "d:\tmp", encoded as "d%3A%5Ctmp".
				if (path.EndsWith("\\"))
				{
					path = path.Substring(0, path.Length - 1);
				}

				UriBuilder uriPath = new UriBuilder();
				uriPath.Scheme = Uri.UriSchemeFtp;
				uriPath.Host = m_IP;
				uriPath.Path = FilePathToUri(path);

				FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(uriPath.Uri);
				
				ftpRequest.Credentials = GetCredentials();
				ftpRequest.KeepAlive = false;
				ftpRequest.Method = WebRequestMethods.Ftp.RemoveDirectory;
				ftpRequest.UseBinary = true;
				ftpRequest.Proxy = null;

				ftpRequest.UsePassive = m_usePassive;

				FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
				log += " Host response: " + ftpResponse.StatusDescription + "\n";
				Stream stream = null;
				StreamReader reader = null;
				try
				{
					stream = ftpResponse.GetResponseStream();
					reader = new StreamReader(stream, Encoding.UTF8);
					if (reader != null)
					{
						string delResponse = reader.ReadToEnd();
						if (!string.IsNullOrEmpty(delResponse))
						{
							log += "Host response stream: " + delResponse + "\n";
						}
					}
				}
				finally
				{
					if (reader != null)
						reader.Close();
					if (stream != null)
						stream.Close();
					if (ftpResponse != null)
						ftpResponse.Close();
				}
				log += path + " deleted successfully.\n";
			}
			catch (Exception ex)
			{
				log += " FTP delete file failed. " + ex.Message + "\n";
				return false;
			}
			return true;
		}

		/// <summary>
		/// Works depth first. It deletes the dotted entries of this directory, then recurses into
		/// each undotted entry, and finally removes the directory itself. The first failure stops
		/// the walk and returns false, leaving whatever was already deleted removed.
		/// </summary>
		private bool DeleteDirectoriesRecursively(string path, ref string log)
		{
			try
			{
				// Run directory listing
				string[] fileList = null;
				if (!GetDirectoryListing(path, ref fileList, ref log))
				{
					throw new Exception("Failed to get directory listing.");
				}

				// Sort paths
				List<string> directories = new List<string>();
				foreach (string item in fileList)
				{
					// Files have dots "."
					if (item.Contains("."))
					{
						// Delete file
						string target = Path.Combine(path, item);
						if (!DeleteFile(target, ref log))
						{
							throw new Exception("Failed to delete file " + target);
						}
					}
					else if (item.Length > 0)
					{
						// Save directory
						directories.Add(item);
					}
				}

				// Recursion
				if (directories.Count > 0)
				{
					foreach (string item in directories)
					{
						string target = Path.Combine(path, item);
						if (!DeleteDirectoriesRecursively(target, ref log))
						{
							throw new Exception("Failed to delete directories recursively in " + path);
						}
					}
					// Delete last empty directory
					if (!path.EndsWith(":\\"))
					{
						if (!DeleteDirectory(path, ref log))
						{
							throw new Exception("Failed to delete directory " + path);
						}
					}
				}
				// Empty directory
				else
				{
					// Delete empty directory
					if (!path.EndsWith(":\\") && !DeleteDirectory(path, ref log))
					{
						throw new Exception("Failed to delete directory " + path);
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				log += "Failed to delete directories recursively. " + ex.Message;
				return false;
			}
		}

		/// <summary>
		/// Fills items with the bare names from a listing request, one per line. It returns false
		/// with null items when no listing could be read.
		/// </summary>
		private bool GetDirectoryListing(string path, ref string[] items, ref string log)
		{
			System.Threading.Thread.Sleep(500);
			StringBuilder directoryContent = null;

			log += " Retrieving directory listing from " + path + ".\n";

			try
			{
				UriBuilder uriPath = new UriBuilder();
				uriPath.Scheme = Uri.UriSchemeFtp;
				uriPath.Host = m_IP;
				uriPath.Path = FilePathToUri(path);

				FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(uriPath.Uri);
				
				ftpRequest.Credentials = GetCredentials();
				ftpRequest.KeepAlive = false;
				ftpRequest.Method = WebRequestMethods.Ftp.ListDirectory;
				ftpRequest.UseBinary = true;
				ftpRequest.Proxy = null;

				ftpRequest.UsePassive = m_usePassive;
	
				FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
				log += " Host response: " + ftpResponse.StatusDescription + "\n";
				Stream responseStream = null;
				StreamReader reader = null;
				try
				{
					responseStream = ftpResponse.GetResponseStream();
					reader = new StreamReader(responseStream, Encoding.UTF8);
					if (reader != null)
					{
						log += " Host response stream:\n";
						directoryContent = new StringBuilder();
						string input = reader.ReadLine();
						while (input != null)
						{
							log += input + "\n";
							directoryContent.Append(input);
							directoryContent.Append("\n");
							input = reader.ReadLine();
						}
						// Every line was given a trailing '\n'; removing the last one keeps Split
						// from adding an empty entry. For example, lines "a.txt" and "sub" give
						// "a.txt\nsub" and two items. With no lines the text is "", and Split
						// returns a single empty string.
						int lastNewLine = directoryContent.ToString().LastIndexOf('\n');
						if (lastNewLine >= 0)
						{
							directoryContent.Remove(lastNewLine, 1);
						}
					}
				}
				finally
				{
					if (reader != null)
						reader.Close();
					if (responseStream != null)
						responseStream.Close();
					if (ftpResponse != null)
						ftpResponse.Close();
				}
				log += " File list retrieved successfully from " + path + " .\n";
			}
			catch (Exception ex)
			{
				log += " Failed to get file list from " + path + " . " + ex.Message + "\n";
				items = null;
			}

			// The result depends on whether the builder was created, which happens only after a
			// response stream was obtained.
			if (directoryContent != null)
			{
				items = directoryContent.ToString().Split('\n');
				return true;
			}
			else
			{
				items = null;
				return false;
			}
		}
		
		/// <summary>
		/// Probes a fixed directory on the host with a five-minute timeout. Every failure,
		/// including a missing directory, ends as false with the reason in the log, and no
		/// exception escapes.
		/// </summary>
		public bool CheckConnection(out string log)
		{
			System.Threading.Thread.Sleep(500);
			log = string.Empty;
			
			string checkPath = @"d:\bootloader\";

			try
			{
				log += "Checking FTP connection...\n";

				UriBuilder uriPath = new UriBuilder();
				uriPath.Scheme = Uri.UriSchemeFtp;
				uriPath.Host = m_IP;
				uriPath.Path = FilePathToUri(checkPath);

				FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(uriPath.Uri);
				
				ftpRequest.Credentials = GetCredentials();
				ftpRequest.Method = WebRequestMethods.Ftp.ListDirectory;
				ftpRequest.UseBinary = true;
				ftpRequest.Proxy = null;
				ftpRequest.KeepAlive = false;

				ftpRequest.Timeout = m_checkConnectionTimeout;
				ftpRequest.ReadWriteTimeout = m_checkConnectionTimeout;
				
				ftpRequest.UsePassive = m_usePassive;

				FtpWebResponse ftpResponse = null;
				try
				{
					ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
				}
				catch (WebException ex)
				{
					// As in DirExist, a WebException with no response is rethrown below, so the
					// check fails.
					if (ex.Response != null)
					{
						FtpWebResponse response = (FtpWebResponse)ex.Response;
						if (response == null)
						{
							throw new Exception("Ftp response was null.");
						}

						FtpStatusCode statusCode = response.StatusCode;
						if (statusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
						{
							log += " Host response: " + response.StatusDescription + "\n";
							log += " Directory " + checkPath + " was not found.\n";
							log += " FTP connection check failed!\n";
							response.Close();
							return false;
						}
						else
						{
							response.Close();
							throw new Exception(
								"Failed to get list from directory " + checkPath + "." +
								" Status code: " + response.StatusCode + "." +
								" Host response: " + response.StatusDescription
								);
						}
					}
					throw;
				}
				if (ftpResponse != null)
					ftpResponse.Close();
				log += " Directory " + checkPath + " found.\n";
				log += " FTP connection check succeeded!\n";
				return true;
			}
			catch (Exception ex)
			{
				log += " FTP connection check failed. " + ex.Message + "\n";
				return false;
			}
		}

		/// <summary>
		/// Sends the whole array in one upload request. ContentLength is set from the array length
		/// before the request stream is opened. The transfer is only completed by fetching and
		/// closing the response.
		/// </summary>
		public bool UploadFile(byte[] file, string filePath, out string log)
		{
			System.Threading.Thread.Sleep(500);
			log = string.Empty;
			try
			{
				log += "Uploading file " + filePath + ".\n";

				UriBuilder uriPath = new UriBuilder();
				uriPath.Scheme = Uri.UriSchemeFtp;
				uriPath.Host = m_IP;
				uriPath.Path = FilePathToUri(filePath);

				FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(uriPath.Uri);
				
				ftpRequest.Credentials = GetCredentials();
				ftpRequest.Method = WebRequestMethods.Ftp.UploadFile;
				ftpRequest.UseBinary = true;
				// A null array fails here with an exception that the catch turns into false.
				ftpRequest.ContentLength = file.Length;
				ftpRequest.Proxy = null;

				ftpRequest.KeepAlive = false;
				ftpRequest.Timeout = m_defaultTimeout;
				ftpRequest.ReadWriteTimeout = m_defaultTimeout;

				ftpRequest.UsePassive = m_usePassive;

				using (Stream requestStream = ftpRequest.GetRequestStream())
				{
					requestStream.Write(file, 0, file.Length);
				}
				ftpRequest.GetResponse().Close();

				log += " Upload succeeded.\n";
			}
			catch (Exception ex)
			{
				log += "FTP upload file failed. " + ex.Message + "\n";
				return false;
			}
			return true;
		}

		/// <summary>
		/// Reads the local file into memory with FileIO.LoadFile and hands it to the byte-array
		/// overload.
		/// </summary>
		public bool UploadFile(string localFilePath, string remoteFilePath, out string log)
		{
			log = string.Empty;
			try
			{
				byte[] data = Utils.FileIO.LoadFile(localFilePath);
				// The out parameter replaces the log started above, so the returned log holds the
				// inner log plus any outer failure message.
				if (!UploadFile(data, remoteFilePath, out log))
				{
					throw new Exception(string.Format("Failed to upload file."));
				}
			}
			catch (Exception ex)
			{
				log += "FTP upload file failed. " + ex.Message + "\n";
				return false;
			}
			return true;
		}

		/// <summary>
		/// Reads the response in 1024-byte blocks into a list, then joins them into one array of
		/// the exact length. The out array is null whenever false is returned.
		/// </summary>
		public bool DownloadFile(out byte[] file, string filePath, out string log)
		{
			System.Threading.Thread.Sleep(500);
			log = string.Empty;
			try
			{
				log += "Downloading file " + filePath + ".\n";

				UriBuilder uriPath = new UriBuilder();
				uriPath.Scheme = Uri.UriSchemeFtp;
				uriPath.Host = m_IP;
				uriPath.Path = FilePathToUri(filePath);

				FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(uriPath.Uri);
				
				ftpRequest.Credentials = GetCredentials();
				ftpRequest.Method = WebRequestMethods.Ftp.DownloadFile;
				ftpRequest.UseBinary = true;
				ftpRequest.Proxy = null;

				ftpRequest.KeepAlive = false;
				ftpRequest.Timeout = m_defaultTimeout;
				ftpRequest.ReadWriteTimeout = m_defaultTimeout;

				ftpRequest.UsePassive = m_usePassive;

				// Temporary read variables
				int readCount = 1;
				int bufferSize = 1024;
				List<byte[]> readCache = new List<byte[]>();

				FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
				Stream responseStream = ftpResponse.GetResponseStream();

				// readCount starts at 1 so the loop runs at least once. It ends after a read
				// returns 0, which appends one empty block. For a 2500-byte file, reads of 1024,
				// 1024, 452 and 0 give blocks whose lengths sum to 2500.
				while (readCount != 0)
				{
					byte[] buffer = new byte[bufferSize];
					readCount = responseStream.Read(buffer, 0, buffer.Length);
					// A short read can also happen before the end of the stream, so every short
					// block is trimmed, keeping unfilled buffer bytes out of the result.
					if (readCount < bufferSize)
					{
						byte[] trim = new byte[readCount];
						Array.Copy(buffer, trim, trim.Length);
						buffer = trim;
					}
					readCache.Add(buffer);
				}
				responseStream.Close();
				ftpResponse.Close();

				// Count file length
				int fileLength = 0;
				foreach (byte[] buffer in readCache)
				{
					fileLength += buffer.Length;
				}

				// Convert to one big chunk of data
				int readIndex = 0;
				file = new byte[fileLength];
				foreach (byte[] buffer in readCache)
				{
					Array.Copy(buffer, 0, file, readIndex, buffer.Length);
					readIndex += buffer.Length;
				}

				log += " Download succeeded.\n";
			}
			catch (Exception ex)
			{
				log += "FTP download file failed. " + ex.Message + "\n";
				file = null;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Downloads into memory first and writes the local file only after a full download, so a
		/// failed transfer does not save a partial file.
		/// </summary>
		public bool DownloadFile(string localFilePath, string remoteFilePath, out string log)
		{
			log = string.Empty;
			try
			{
				byte[] data = null;
				if (DownloadFile(out data, remoteFilePath, out log))
				{
					try
					{
						Utils.FileIO.SaveFile(data, localFilePath);
					}
					catch (Exception ex)
					{
						// A save failure is rethrown with its message so the outer catch records
						// it as a download failure.
						throw new Exception(string.Format("Failed to save file. Exception message: {0}", ex.Message));
					}
				}
				else
				{
					throw new Exception(string.Format("Failed to download file."));
				}
			}
			catch (Exception ex)
			{
				log += "FTP download file failed. " + ex.Message + "\n";
				return false;
			}
			return true;
		}

		/// <summary>
		/// The dispatch depends on the dot rule. A path without a dot is deleted recursively as a
		/// directory. A path with '*' deletes every file in its folder with the extension of the
		/// pattern. Exceptions are rethrown, not turned into false.
		/// </summary>
		public bool Delete(string path, out string log)
		{
			System.Threading.Thread.Sleep(500);
			log = string.Empty;

			try
			{
				// Directory
				if (IsDirectory(path, ref log))
				{
					return DeleteDirectoriesRecursively(path, ref log);
				}
				// Multiple files
				else if (path.Contains(m_asteriskChar.ToString()))
				{
					// For "d:\logs\*.log" this passes "d:\logs" and "log". For "d:\logs\*.*" the
					// extension is "*", which DeleteFiles treats as any extension.
					return DeleteFiles(Path.GetDirectoryName(path), GetFileExtension(path), ref log);
				}
				// Single file
				else
				{
					return DeleteFile(path, ref log);
				}
			}
			catch (Exception ex)
			{
				throw new Exception("Failed to delete " + path + " Exception: " + ex.Message + "\n");
			}
		}

		/// <summary>
		/// Creates one directory level with a make-directory request; a failure, such as an
		/// existing folder or a missing parent, is returned as false.
		/// </summary>
		public bool MkDir(string dirPath, out string log)
		{
			System.Threading.Thread.Sleep(500);
			log = string.Empty;
			try
			{
				log += "Creating new directory " + dirPath + ".\n";

				UriBuilder uriPath = new UriBuilder();
				uriPath.Scheme = Uri.UriSchemeFtp;
				uriPath.Host = m_IP;
				uriPath.Path = FilePathToUri(dirPath);

				FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(uriPath.Uri);
				
				ftpRequest.Credentials = GetCredentials();
				ftpRequest.KeepAlive = false;
				ftpRequest.Method = WebRequestMethods.Ftp.MakeDirectory;
				ftpRequest.UseBinary = true;
				ftpRequest.Proxy = null;

				ftpRequest.UsePassive = m_usePassive;

				FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
				Stream stream = ftpResponse.GetResponseStream();
				stream.Close();
				ftpResponse.Close();

				log += " Directory creating succeeded.\n";
			}
			catch (Exception ex)
			{
				log += "FTP make dir failed. " + ex.Message + "\n";
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Splits the path with ParseFilePath. A trailing backslash leads to the directory probe,
		/// anything else to the file scan of its folder, so "d:\logs\*.log" tests whether any .log
		/// file exists. Failures are wrapped and thrown instead of returned as false.
		/// </summary>
		public bool Exist(string path, out string log)
		{
			System.Threading.Thread.Sleep(500);
			log = string.Empty;
			try
			{
				string dirPath = string.Empty;
				string fileName = string.Empty;

				ParseFilePath(path, out dirPath, out fileName);

				// File
				if (!fileName.Equals(string.Empty))
				{
					return FileExist(dirPath, fileName, out log);
				}
				// Directory
				else
				{
					return DirExist(dirPath, out log);
				}
			}
			catch (Exception ex)
			{
				throw new Exception("Failed to resolve target " + path + " existence. " + ex.Message + "\n");
			}
		}

		/// <summary>
		/// Only the old path is percent-encoded; newFileName goes to RenameTo unchanged.
		/// </summary>
		public bool Rename(string oldFilePath, string newFileName, out string log)
		{
			System.Threading.Thread.Sleep(500);
			log = string.Empty;

			try
			{
				log += "Renaming " + oldFilePath + " to " + newFileName + ".\n";

				UriBuilder uriPath = new UriBuilder();
				uriPath.Scheme = Uri.UriSchemeFtp;
				uriPath.Host = m_IP;
				uriPath.Path = FilePathToUri(oldFilePath);

				FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(uriPath.Uri);
				
				ftpRequest.Credentials = GetCredentials();
				ftpRequest.KeepAlive = false;
				ftpRequest.Method = WebRequestMethods.Ftp.Rename;
				ftpRequest.RenameTo = newFileName;
				ftpRequest.UseBinary = true;
				ftpRequest.Proxy = null;

				ftpRequest.UsePassive = m_usePassive;

				FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
				Stream stream = ftpResponse.GetResponseStream();
				stream.Close();
				ftpResponse.Close();

				log += " Renaming succeeded.\n";
			}
			catch (Exception ex)
			{
				log += "FTP rename file failed. " + ex.Message + "\n";
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Starts a fresh log and returns the bare name listing unchanged, including the single ""
		/// entry of an empty directory.
		/// </summary>
		public bool Dir(string path, out string[] items, out string log)
		{
			items = null;
			log = string.Empty;

			return GetDirectoryListing(path, ref items, ref log);
		}

		/// <summary>
		/// Requests the detailed listing and hands the whole text to FileDetailParser. It returns
		/// true only when the parser produced an array, whatever the catch did.
		/// </summary>
		public bool GetFileDetails(string path, out FileDetail[] fileDetails, out string log)
		{
			System.Threading.Thread.Sleep(500);
			fileDetails = null;
			log = string.Empty;

			log += " Retrieving file details from " + path + ".\n";

			try
			{
				UriBuilder uriPath = new UriBuilder();
				uriPath.Scheme = Uri.UriSchemeFtp;
				uriPath.Host = m_IP;
				uriPath.Path = FilePathToUri(path);

				FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(uriPath.Uri);
				
				ftpRequest.Credentials = GetCredentials();
				ftpRequest.KeepAlive = false;
				ftpRequest.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
				ftpRequest.UseBinary = true;
				ftpRequest.Proxy = null;

				ftpRequest.UsePassive = m_usePassive;

				FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
				log += " Host response: " + ftpResponse.StatusDescription + "\n";
				Stream responseStream = null;
				StreamReader reader = null;
				try
				{
					responseStream = ftpResponse.GetResponseStream();
					reader = new StreamReader(responseStream, Encoding.UTF8);
					if (reader != null)
					{
						string listResponse = reader.ReadToEnd();
						fileDetails = FileDetailParser.GetFileDetails(listResponse);
					}
				}
				finally
				{
					if (reader != null)
						reader.Close();
					if (responseStream != null)
						responseStream.Close();
					if (ftpResponse != null)
						ftpResponse.Close();
				}
				log += " File details retrieved successfully from " + path + " .\n";
			}
			catch (Exception ex)
			{
				log += " Failed to get file details from " + path + " . " + ex.Message + "\n";
				fileDetails = null;
			}

			if (fileDetails != null)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Only proves that the directory can be listed. No field changes, so later calls still use
		/// the full paths they are given.
		/// </summary>
		public bool ChangeDirectory(string directoryPath, out string log)
		{
			System.Threading.Thread.Sleep(500);
			log = string.Empty;
			try
			{
				log += "Changing remote directory to " + directoryPath + ".\n";

				UriBuilder uriPath = new UriBuilder();
				uriPath.Scheme = Uri.UriSchemeFtp;
				uriPath.Host = m_IP;
				uriPath.Path = FilePathToUri(directoryPath);

				FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(uriPath.Uri);
				
				ftpRequest.Credentials = GetCredentials();
				ftpRequest.KeepAlive = false;
				ftpRequest.Method = WebRequestMethods.Ftp.ListDirectory;
				ftpRequest.UseBinary = true;
				ftpRequest.Proxy = null;

				ftpRequest.UsePassive = m_usePassive;

				FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
				Stream stream = ftpResponse.GetResponseStream();
				stream.Close();
				ftpResponse.Close();

				log += " Changing remote directory succeeded.\n";
			}
			catch (Exception ex)
			{
				log += "FTP change directory failed. " + ex.Message + "\n";
				return false;
			}
			return true;
		}
	}
}
