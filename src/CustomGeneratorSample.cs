namespace CustomGeneratorSample
{
	using System;
	using System.Collections;
	using System.Collections.Specialized;
	using System.Data;
	using System.IO;
	using System.Text;

	using MS.Services;
	using MS.Services.Configuration;

	using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

	/* ======================================================
	 Define the new generator type.
	----------------------------------------------------------*/
	[ConfigurationElementType(typeof(CustomGeneratorData))]
	public class CustomGenerator : IGenerator
	{ 

		private AtomData atomData;
		private ServiceProviderData serviceProviderData;
	
		private IMSServicesContext context;
		private string extension;
		private string mimeType;
		private NameValueCollection attributes;
		private StreamWriter writer;


		// The MS.Services.Configuration.CustomGeneratorData data object
		// contains any attributes and options that the user specified in the
		// configuration file. These settings are available to the generator 
		// constructor.
		// 
		// In this example, the generator type uses only the standard extension,
		// mimeType, and attributes options.
		//
		public CustomGenerator( CustomGeneratorData data )
		{
			extension = data.Extension;
			mimeType = data.MimeType;
			attributes = data.Attributes;
		}


        // The Atom and Service properties are populated by the service dispatcher
        // before calling other generator methods. They are available within any
        // generator method.
        public AtomData Atom
        {
            get{return atomData;}
            set{atomData = value;}
        }

        public ServiceProviderData Service
        {
            get { return serviceProviderData; }
            set { serviceProviderData = value; }
        }

		//
		// The following properties--context, extension, MimeType--and 
		// the public methods described hereafter are all required 
		// and suffice to implement the generator.
		//
		public IMSServicesContext Context
		{
			// This is null until Start has been called.
			get {return context;}
		}


		public string Extension
		{
			get {return extension;}
		}


		public string MimeType
		{
			get {return mimeType;}
		}

		public void Start( IMSServicesContext context )
		{
			this.context = context;
			this.context.ContentType = mimeType;
			// Every Write method uses this writer, so Start must run before any of them.
			// ContentType is set here, before any content is written.
			this.writer = new StreamWriter( context.BaseStream, context.Encoding );
		}


		public void WriteHeader( bool writeResponseTag )
		{
			// If the client asked for the XML response tag, write the header here...
		}


		public void WriteDetail( DataSet dataSet )
		{
            // NOTE the use of the Atom.ReturnDataSet property here.
            //
            // Some atoms execute stored procedures that may return only
            // output parameters. In that case, the dataset (or any result sets)
            // is empty. The generator can use the Atom.ReturnDataSet property
            // to determine whether it should write a detail section.

            if (Atom.ReturnDataSet)
            {
                foreach (DataTable table in dataSet.Tables)
                {
                    foreach (DataColumn column in table.Columns)
                    {
                        writer.Write(column.Caption + "\t");
                    }
                    // The caption line is followed by one empty line before the rows.
                    writer.WriteLine();
                    writer.WriteLine();

                    foreach (DataRow row in table.Rows)
                    {
                        StringBuilder sb = new StringBuilder();

                        // Values are read by position, so they line up with the header captions
                        // written above in the same column order.
                        for (int n = 0; n < table.Columns.Count; n++)
                        {
                            // Each value, including the last, is followed by a tab. For columns Id
                            // and Name, a row gives "1\tAnn\t". A DBNull value prints as an empty
                            // string.
                            sb.Append(row[n].ToString() + "\t");
                        }
                        writer.WriteLine(sb.ToString());
                    }
                }
            }
		}

        public void WriteParameters()
        {
            // Write blank lines after the previous content to provide some separation.
            writer.WriteLine();
            writer.WriteLine();

            // Access the parameters collection from the Context.
            // If the atom has a parameters block, it will have been processed already,
            // so the Context will now have that parameter data available.
            foreach (DictionaryEntry de in Context.Parameters.ExecutionCollection)
            {
                // Key and value are joined with no separator, so key "@Id" with value 5 prints
                // "@Id5". A null value prints the key alone.
                writer.WriteLine(de.Key.ToString() +
                                    ((de.Value == null) ? "" : de.Value.ToString()));
            }
        }

		public void WriteRaw( string text )
		{
			writer.Write( text );
		}


		public void WriteFooter( bool writeResponseTag )
		{
			// If the client asked for the XML response tag, write the footer here...
		}


		public void WriteTicket( string ticket )
		{
			// You can do anything you want with the ticket; for example...
			this.WriteHeader( true );
			writer.Write( ticket );
			this.WriteFooter( true );
		}


		public void WriteException( Exception ex )
		{
			WriteHeader( false );
			// Only the message is written, not the exception type or stack trace.
			writer.Write( ex.Message );
			WriteFooter( false );
		}


		public void End()
		{
			writer.Flush();
			// Closing the StreamWriter also closes context.BaseStream. After End, no other Write
			// method can be called.
			writer.Close();
		}
	}
}
