/*
 * Tests CustomGenerator by running it the way the dispatcher does, against an in-memory stream,
 * and comparing the exact text it wrote. Each test gives Run a callback that makes the write calls
 * between Start and End.
 */
namespace CustomGeneratorSample.Tests
{
	using System;
	using System.Data;
	using System.IO;
	using System.Text;

	using MS.Services;
	using MS.Services.Configuration;

	using Xunit;

	public class CustomGeneratorTests
	{
		// Drives the generator as the dispatcher does and returns what it wrote.
		private static string Run( bool returnDataSet, Action<IGenerator> write )
		{
			IGenerator generator = new CustomGenerator( new CustomGeneratorData { Extension = "txt", MimeType = "text/plain" } );
			generator.Atom = new AtomData { ReturnDataSet = returnDataSet };
			MemoryStream stream = new MemoryStream();
			generator.Start( new MSServicesContext( stream, new UTF8Encoding( false ) ) );
			write( generator );
			generator.End();
			// The stream was written with a UTF-8 encoding that has no byte-order mark, so the
			// decoded text has no leading mark.
			return Encoding.UTF8.GetString( stream.ToArray() );
		}

		private static DataSet Orders()
		{
			DataSet dataSet = new DataSet();
			DataTable orders = dataSet.Tables.Add( "orders" );
			// Only this column gets a caption; the other header cell falls back to the column
			// name, "customer".
			orders.Columns.Add( "id" ).Caption = "Id";
			orders.Columns.Add( "customer" );
			orders.Rows.Add( "1", "Ada" );
			orders.Rows.Add( "2", "Bob" );
			dataSet.Tables.Add( "regions" ).Columns.Add( "name" );
			dataSet.Tables["regions"].Rows.Add( "north" );
			return dataSet;
		}

		[Fact]
		public void StartSetsContentTypeAndWriteDetailWritesEachTable()
		{
			string text = Run( true, g =>
			{
				Assert.Equal( "text/plain", g.Context.ContentType );
				g.WriteDetail( Orders() );
			} );
			// Each table writes a header line of captions, with a tab after each cell, then an
			// empty line, then one line per row. For example, "Id\tcustomer\t\n\n" is followed by
			// "1\tAda\t\n".
			Assert.Equal( "Id\tcustomer\t\n\n1\tAda\t\n2\tBob\t\nname\t\n\nnorth\t\n", text );
		}

		[Fact]
		public void WriteDetailWritesNothingWhenAtomReturnsNoDataSet()
		{
			// With ReturnDataSet false, WriteDetail writes nothing even when it is given tables.
			Assert.Equal( "", Run( false, g => g.WriteDetail( Orders() ) ) );
		}

		[Fact]
		public void WriteParametersWritesNameAndValueInOrderAdded()
		{
			string text = Run( true, g =>
			{
				g.Context.Parameters.ExecutionCollection.Add( "region", "north" );
				g.Context.Parameters.ExecutionCollection.Add( "code", null );
				g.WriteParameters();
			} );
			// Two newlines come first. Each name is then joined directly to its value, and a null
			// value writes only the name: "code\n".
			Assert.Equal( "\n\nregionnorth\ncode\n", text );
		}

		[Fact]
		public void WriteTicketRawAndExceptionWriteTheirText()
		{
			string text = Run( true, g =>
			{
				g.WriteTicket( "T-1" );
				g.WriteRaw( "|raw|" );
				g.WriteException( new InvalidOperationException( "boom" ) );
			} );
			// The three calls write their text back to back, with no separator.
			Assert.Equal( "T-1|raw|boom", text );
		}
	}
}
