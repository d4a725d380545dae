using RenraRen;

namespace RenraRen {
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class strings {
		private static System.Resources.ResourceManager resourceMan;
		private static System.Globalization.CultureInfo resourceCulture;
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal strings() {
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static System.Resources.ResourceManager ResourceManager {
			get {
				if ((object.ReferenceEquals(resourceMan, null))) {
					System.Resources.ResourceManager temp = new System.Resources.ResourceManager("RenraRen.strings", typeof(strings).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}

		internal static string CLONEMAT {
			get {
				return ResourceManager.GetString("CLONEMAT", resourceCulture);
			}
		}

		internal static string COLORMAT {
			get {
				return ResourceManager.GetString("COLORMAT", resourceCulture);
			}
		}
		
		internal static string COPYFILE {
			get {
				return ResourceManager.GetString("COPYFILE", resourceCulture);
			}
		}
		
		internal static string DEFAULTMATERIAL {
			get {
				return ResourceManager.GetString("DEFAULTMATERIAL", resourceCulture);
			}
		}
		
		internal static string DELARC {
			get {
				return ResourceManager.GetString("DELARC", resourceCulture);
			}
		}
		
		internal static string DELARC1 {
			get {
				return ResourceManager.GetString("DELARC1", resourceCulture);
			}
		}
		
		internal static string DELETE {
			get {
				return ResourceManager.GetString("DELETE", resourceCulture);
			}
		}
		
		internal static string DELMAT {
			get {
				return ResourceManager.GetString("DELMAT", resourceCulture);
			}
		}
		
		internal static string DROPMAT {
			get {
				return ResourceManager.GetString("DROPMAT", resourceCulture);
			}
		}
		
		internal static string DUPLICATE {
			get {
				return ResourceManager.GetString("DUPLICATE", resourceCulture);
			}
		}
		
		internal static string EDITFULL {
			get {
				return ResourceManager.GetString("EDITFULL", resourceCulture);
			}
		}
		
		internal static string EDITMAT {
			get {
				return ResourceManager.GetString("EDITMAT", resourceCulture);
			}
		}
		
		internal static string ENTMAT {
			get {
				return ResourceManager.GetString("ENTMAT", resourceCulture);
			}
		}
		
		internal static string ERRCLONE {
			get {
				return ResourceManager.GetString("ERRCLONE", resourceCulture);
			}
		}
		
		internal static string ERRCOPY {
			get {
				return ResourceManager.GetString("ERRCOPY", resourceCulture);
			}
		}

		internal static string ERRDEL {
			get {
				return ResourceManager.GetString("ERRDEL", resourceCulture);
			}
		}

		internal static string ERRFILE {
			get {
				return ResourceManager.GetString("ERRFILE", resourceCulture);
			}
		}
		
		internal static string ERRFILECOPY {
			get {
				return ResourceManager.GetString("ERRFILECOPY", resourceCulture);
			}
		}
		
		internal static string ERRSAVE {
			get {
				return ResourceManager.GetString("ERRSAVE", resourceCulture);
			}
		}
		
		internal static string FILECOPY {
			get {
				return ResourceManager.GetString("FILECOPY", resourceCulture);
			}
		}
		
		internal static string FILEEXISTS {
			get {
				return ResourceManager.GetString("FILEEXISTS", resourceCulture);
			}
		}
		
		internal static string FOLDERNAME {
			get {
				return ResourceManager.GetString("FOLDERNAME", resourceCulture);
			}
		}
		
		internal static string LAYERMAT {
			get {
				return ResourceManager.GetString("LAYERMAT", resourceCulture);
			}
		}
		
		internal static string LOADFAIL {
			get {
				return ResourceManager.GetString("LOADFAIL", resourceCulture);
			}
		}
		
		internal static string MATEXIST {
			get {
				return ResourceManager.GetString("MATEXIST", resourceCulture);
			}
		}
		
		internal static string MODELMAT {
			get {
				return ResourceManager.GetString("MODELMAT", resourceCulture);
			}
		}
		
		internal static string NEWFOLDER {
			get {
				return ResourceManager.GetString("NEWFOLDER", resourceCulture);
			}
		}
		
		internal static string NEWMAT {
			get {
				return ResourceManager.GetString("NEWMAT", resourceCulture);
			}
		}
		
		internal static string NOMATERIAL {
			get {
				return ResourceManager.GetString("NOMATERIAL", resourceCulture);
			}
		}
		
		internal static string OPENLW {
			get {
				return ResourceManager.GetString("OPENLW", resourceCulture);
			}
		}
		
		internal static string RENAMEMAT {
			get {
				return ResourceManager.GetString("RENAMEMAT", resourceCulture);
			}
		}
		
		internal static string REPLACEMAT {
			get {
				return ResourceManager.GetString("REPLACEMAT", resourceCulture);
			}
		}
		
		internal static string SAVEMAT {
			get {
				return ResourceManager.GetString("SAVEMAT", resourceCulture);
			}
		}
		
		internal static string SUREDEL {
			get {
				return ResourceManager.GetString("SUREDEL", resourceCulture);
			}
		}
		
		internal static string SUREREPLACE {
			get {
				return ResourceManager.GetString("SUREREPLACE", resourceCulture);
			}
		}

		internal static string UNKSHADER {
			get {
				return ResourceManager.GetString("UNKSHADER", resourceCulture);
			}
		}
	}
}
