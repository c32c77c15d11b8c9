/*
 * Runs a CustomGenerator from the command line and sends its output to standard output. It sets up
 * the generator, starts it with a context, and reports the content type it chose on standard
 * error. Then it picks one of three modes: a ticket, raw text, or a full report. In report mode,
 * name=value arguments become execution parameters and any other argument is read as an XML data
 * file. Any exception is passed to WriteException, and End always runs.
 */
namespace CustomGeneratorSample.Example
{
	using System;
	using System.Data;
	using System.Text;

	using MS.Services;
	using MS.Services.Configuration;

	// Does the service dispatcher's part: configures the generator,
	// hands it a context over standard output and drives it.
	public static class Program
	{
		public static void Main( string[] args )
		{
			IGenerator generator = new CustomGenerator( new CustomGeneratorData { Extension = "txt", MimeType = "text/plain" } );
			generator.Service = new ServiceProviderData();
			generator.Atom = new AtomData();
			// Passing false to UTF8Encoding keeps a byte-order mark out of the generator's output.
			MSServicesContext context = new MSServicesContext( Console.OpenStandardOutput(), new UTF8Encoding( false ) );
			generator.Start( context );
			// The content type exists only after Start, and it goes to standard error so that
			// standard output holds only the generator's text.
			Console.Error.WriteLine( "Content-Type: " + context.ContentType );
			try
			{
				if ( args.Length == 2 && args[0] == "--ticket" )
				{
					generator.WriteTicket( args[1] );
				}
				else if ( args.Length == 2 && args[0] == "--raw" )
				{
					generator.WriteRaw( args[1] );
				}
				else
				{
					DataSet dataSet = new DataSet();
					foreach ( string arg in args )
					{
						// The split happens only at the first '=', so "a=b=c" gives the name "a"
						// and the value "b=c".
						string[] pair = arg.Split( '=', 2 );
						if ( pair.Length == 2 )
						{
							// Adding a name that is already present throws, and the catch below
							// reports that error.
							context.Parameters.ExecutionCollection.Add( pair[0], pair[1] );
						}
						else
						{
							// A data file: the atom returns a data set.
							generator.Atom.ReturnDataSet = true;
							// Every data file is read into the same data set.
							dataSet.ReadXml( arg );
						}
					}
					generator.WriteHeader( false );
					generator.WriteDetail( dataSet );
					generator.WriteParameters();
					generator.WriteFooter( false );
				}
			}
			catch ( Exception ex )
			{
				generator.WriteException( ex );
			}
			finally
			{
				// This runs even after an error has been written.
				generator.End();
			}
		}
	}
}
