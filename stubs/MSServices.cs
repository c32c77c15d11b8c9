// Stand-in for the MS.Services service dispatcher's types that a generator uses; the dispatcher is not to be had here.
namespace MS.Services
{
	using System;
	using System.Collections;
	using System.Collections.Specialized;
	using System.Data;
	using System.IO;
	using System.Text;

	using MS.Services.Configuration;

	// What the dispatcher knows of an output generator.
	public interface IGenerator
	{
		AtomData Atom { get; set; }
		ServiceProviderData Service { get; set; }
		IMSServicesContext Context { get; }
		string Extension { get; }
		string MimeType { get; }
		void Start( IMSServicesContext context );
		void WriteHeader( bool writeResponseTag );
		void WriteDetail( DataSet dataSet );
		void WriteParameters();
		void WriteRaw( string text );
		void WriteFooter( bool writeResponseTag );
		void WriteTicket( string ticket );
		void WriteException( Exception ex );
		void End();
	}

	// The request's response stream and processed parameters.
	public interface IMSServicesContext
	{
		string ContentType { get; set; }
		Stream BaseStream { get; }
		Encoding Encoding { get; }
		ServiceParameters Parameters { get; }
	}

	// The parameters that the atom's parameters block produced, in the order they were added.
	public class ServiceParameters
	{
		public IDictionary ExecutionCollection { get; } = new OrderedDictionary();
	}

	// The context the dispatcher hands to a generator's Start.
	public class MSServicesContext : IMSServicesContext
	{
		public MSServicesContext( Stream baseStream, Encoding encoding )
		{
			BaseStream = baseStream;
			Encoding = encoding;
		}

		public string ContentType { get; set; }
		public Stream BaseStream { get; }
		public Encoding Encoding { get; }
		public ServiceParameters Parameters { get; } = new ServiceParameters();
	}
}
