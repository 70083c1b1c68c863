using System.Configuration;
using System.Collections.Specialized;

namespace EnterpriseFramework.Notification
{
	/// <summary>
	/// Provides methods for filter dialect handling
	/// </summary>
	public sealed class FilterDialect
	{
		/// < summary>
		/// Dialect condition query language flavor (available values located in configuration file).
		/// </summary>
		public const string XPath = "http://www.w3.org/TR/1999/REC-xpath-19991116"; 

		/// <summary>
		/// Each instance reads the filterDialects section once, when it is constructed.
		/// </summary>
		private DialectReader _reader = new DialectReader ();

		/// <summary>
		/// Available filter dialects.
		/// </summary>
		public string[] AvailableDialects
		{
			get { return _reader.Dialects;}
		}

		/// <summary>
		/// Returns filtering dialect URI by name
		/// </summary>
		/// <param name="name">Filtering dialect name</param>
		public string GetDialect(string name)
		{
			return _reader.Read (name);
		}
		
		private class DialectReader
		{
			private const string DialectSection = "filterDialects";
			private NameValueCollection _col;

			/// <summary>
			/// The section must exist and be handled as a NameValueCollection; otherwise _col stays
			/// null and Read and Dialects throw.
			/// </summary>
			public DialectReader()
			{
				_col = ConfigurationManager.GetSection(DialectSection) as NameValueCollection;
			}

			public string Read( string name )
			{
				// Returns null for a name that is not in the section.
				return _col[name];
			}

			public string[] Dialects
			{
				get{ return _col.AllKeys; }
			}
		}
	}

}
