using System.Reflection;
using System.Runtime.CompilerServices;
using LorleLia;

[assembly: AssemblyTitle(InstallConst.C_Assembly_Title)]
[assembly: AssemblyDescription(InstallConst.C_Assembly_Description)]
[assembly: AssemblyCompany(InstallConst.C_Assembly_Company)]
[assembly: AssemblyProduct(InstallConst.C_Assembly_Product)]
[assembly: AssemblyCopyright(InstallConst.C_Assembly_Copyright)]
[assembly: AssemblyVersion(InstallConst.C_InstallLib_Version)]
[assembly: AssemblyFileVersion(InstallConst.C_InstallLib_Version)]

[assembly: InternalsVisibleTo("Tests")]
