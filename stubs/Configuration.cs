// Stand-in for MS.Services' configuration data, which the host fills in from the user's configuration file.
namespace MS.Services.Configuration
{
	using System.Collections.Specialized;

	public class AtomData
	{
		public bool ReturnDataSet { get; set; }
	}

	public class ServiceProviderData
	{
	}

	public class CustomGeneratorData
	{
		public string Extension { get; set; }
		public string MimeType { get; set; }
		public NameValueCollection Attributes { get; set; }
	}
}
