/*
 * Gathers small application-wide helpers: a string settings store backed by the database, a raw
 * HTTP POST, per-user persistence of saved tokens in isolated storage, and a button handler that
 * closes a dialog. Util.setting exposes one shared NominalSettings instance; every indexer read or
 * write goes straight to DbAccess with nothing cached here. The token helpers serialize to XML
 * files in the assembly's isolated store and report failures instead of throwing them.
 */
using System;
using System.Windows.Controls;
using System.Web;
using System.Net;
using System.Windows;
using System.Collections.Generic;
using Microsoft.Win32;

namespace AccountingProject
{
	public class Util
	{
		/// <summary>
		/// Created once when the type is first used and shared by all callers.
		/// </summary>
		public static NominalSettings setting { get { return _configurationManager; } }
		//local vars
		static NominalSettings _configurationManager = new NominalSettings();

	}

	public class NominalSettings
	{
		public string this[string key]
		{
			get { return DbAccess.LoadKeyValue(key); }
			set { DbAccess.SaveSetting(key, value); }
		}

		/// <summary>
		/// Returns defaultValue when the stored value is null or empty; the setter ignores
		/// defaultValue and saves under key alone.
		/// </summary>
		public string this[string key, string defaultValue]
		{
			get
			{
				string value = DbAccess.LoadKeyValue(key);
				if (string.IsNullOrEmpty(value))
					return defaultValue;
				return value;
			}
			set { DbAccess.SaveSetting(key, value); }
		}
	}

	//has to be static
	public static class OnlineConnections
	{
		/// <summary>
		/// Sends the bytes as the request body; the response is requested only to complete the call
		/// and is closed without being read.
		/// </summary>
		public static void PostBinary(string url, byte[] data)
		{
			System.Net.HttpWebRequest webrequest; //http object for http request
			webrequest = (HttpWebRequest)HttpWebRequest.Create(url);
			webrequest.Method = "POST";
			webrequest.ContentType = "multipart/form-data";
			// ContentLength is set from the array before the request stream is opened, so the body
			// must be exactly data.Length bytes.
			webrequest.ContentLength = data.Length;
			using (System.IO.Stream str = webrequest.GetRequestStream())
			{
				str.Write(data, 0, data.Length);
				str.Close();
			}
			// Getting the response is what completes the request; an HTTP error status surfaces
			// here as a WebException.
			webrequest.GetResponse().Close();
		}

		#region facebook
		public static void saveFBtoken(string token)
		{
			try
			{
				System.IO.IsolatedStorage.IsolatedStorageFile isf = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForAssembly();
				// FileMode.Create replaces any earlier token file.
				System.IO.IsolatedStorage.IsolatedStorageFileStream isfs = new System.IO.IsolatedStorage.IsolatedStorageFileStream("facebook.xml", System.IO.FileMode.Create, System.IO.FileAccess.Write, isf);
				System.Xml.Serialization.XmlSerializer formatter = new System.Xml.Serialization.XmlSerializer(typeof(string));
				formatter.Serialize(isfs, token);
				isfs.Close();
			}
			catch (Exception ex)
			{
				Message.Show("Error while saving facebook token", ex.Message);
			}
		}
		public static string tryLoadFBtoken()
		{
			string token = null;
			try
			{
				System.IO.IsolatedStorage.IsolatedStorageFile isf = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForAssembly();
				// OpenOrCreate creates an empty file when none exists; deserializing it then
				// throws and the catch returns null, so null means no token or an unreadable one.
				using (System.IO.IsolatedStorage.IsolatedStorageFileStream isfs = new System.IO.IsolatedStorage.IsolatedStorageFileStream("facebook.xml", System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read, isf))
				{
					System.Xml.Serialization.XmlSerializer formatter = new System.Xml.Serialization.XmlSerializer(typeof(string));
					token = (string)formatter.Deserialize(isfs);
					isfs.Close();
					return token;
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
		#endregion facebook
		#region google
		public static void saveGoogle(List<string> google)
		{
			try
			{
				System.IO.IsolatedStorage.IsolatedStorageFile isf = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForAssembly();
				System.IO.IsolatedStorage.IsolatedStorageFileStream isfs = new System.IO.IsolatedStorage.IsolatedStorageFileStream("google.xml", System.IO.FileMode.Create, System.IO.FileAccess.Write, isf);
				// The whole list is stored as one XML document, replacing the previous file.
				System.Xml.Serialization.XmlSerializer formatter = new System.Xml.Serialization.XmlSerializer(typeof(List<string>));
				formatter.Serialize(isfs, google);
				isfs.Close();
			}
			catch (Exception ex)
			{
				Message.Show("Error while saving google token", ex.Message);
			}
		}
		public static List<string> tryLoadGoogle()
		{
			List<string> google = null;
			try
			{
				System.IO.IsolatedStorage.IsolatedStorageFile isf = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForAssembly();
				// As with the single token, a missing or malformed file yields null rather than an
				// empty list.
				using (System.IO.IsolatedStorage.IsolatedStorageFileStream isfs = new System.IO.IsolatedStorage.IsolatedStorageFileStream("google.xml", System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read, isf))
				{
					System.Xml.Serialization.XmlSerializer formatter = new System.Xml.Serialization.XmlSerializer(typeof(List<string>));
					google = (List<string>)formatter.Deserialize(isfs);
					isfs.Close();
					return google;
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
		#endregion google
		#region dialog closer
		/// <summary>
		/// The button's Tag must hold the owning Window; setting DialogResult to true ends its
		/// ShowDialog call with true, and a null Tag leaves the window open.
		/// </summary>
		private static void btn_Click(object sender, RoutedEventArgs e)
		{
			if(((Button)sender).Tag != null)
			{
				((Window)((Button)sender).Tag).DialogResult = true;
				((Window)((Button)sender).Tag).Close();
			}
		}
		#endregion dialog closer
	}
}
