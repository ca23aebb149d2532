using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("CloseApp")]
[assembly: AssemblyDescription("Closes an application based on it's process name.\n\nDeveloped By   : Sample Author\nTwitter        : @sampleauthor ( http://twitter.example/sampleauthor )\nWebsite        : http://www.sample-site.example\n\nWebsite        : http://www.sample-author.example\nLinkedIn       : http://linkedin.example/in/sampleauthor\nCo-Founder     : SampleStudio http://www.samplestudio.example\nSampleIdeas.example    : The social search for ideas / shared brainstorming")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("SampleSite - http://sample-site.example")]
[assembly: AssemblyProduct("CloseApp")]
[assembly: AssemblyCopyright("Copyright © 2012")]
[assembly: AssemblyTrademark("myTrademark")]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible 
// to COM components.  If you need to access a type in this assembly from 
// COM, set the ComVisible attribute to true on that type.
[assembly: ComVisible(false)]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("15673cfd-0e6c-4c67-a877-b333b7b02939")]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
