// Stand-in for Enterprise Library's ConfigurationElementTypeAttribute, which is not to be had here.
namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
	using System;

	// Names the configuration data type that a configured class is built from.
	[AttributeUsage(AttributeTargets.Class)]
	public class ConfigurationElementTypeAttribute : Attribute
	{
		public ConfigurationElementTypeAttribute( Type configurationType )
		{
			ConfigurationType = configurationType;
		}

		public Type ConfigurationType { get; }
	}
}
