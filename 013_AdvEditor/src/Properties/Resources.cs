/*
 * Gives typed, static access to bitmaps stored in the assembly's embedded resources. A single
 * ResourceManager is created on first use and cached. Each bitmap property asks that manager for
 * the object under a fixed name and the culture held in Culture, then casts the result to Bitmap.
 * Setting Culture therefore changes the lookup for every property at once.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;


namespace AdvEditor.Properties
{
	/// <summary>
	///   定型された文字列などを検索するための、厳密に型指定されたリソース クラスです。
	/// </summary>
	// このクラスは StronglyTypedResourceBuilder クラスが ResGen
	// または Visual Studio のようなツールを使用して自動生成されました。
	// メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
	// ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resources {
		
		/// <summary>
		/// Filled on the first read of ResourceManager and reused afterward.
		/// </summary>
		private static global::System.Resources.ResourceManager resourceMan;
		
		/// <summary>
		/// Null until Culture is set; with a null culture, ResourceManager.GetObject uses the
		/// current thread's UI culture.
		/// </summary>
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resources() {
		}
		
		/// <summary>
		///   このクラスで使用されるキャッシュされた ResourceManager インスタンスを返します。
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				// The manager is built only while the field is still null, so every later read
				// returns the cached instance.
				if (object.ReferenceEquals(resourceMan, null)) {
					// The base name must match the name under which the resources were embedded,
					// and typeof(Resources).Assembly is the assembly searched.
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AdvEditor.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		/// <summary>
		///   すべてについて、現在のスレッドの CurrentUICulture プロパティをオーバーライドします
		///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			// Affects only lookups made after the assignment; bitmaps already returned are not
			// fetched again.
			set {
				resourceCulture = value;
			}
		}
		
		/// <summary>
		///   System.Drawing.Bitmap に類似した型のローカライズされたリソースを検索します。
		/// </summary>
		internal static System.Drawing.Bitmap Exit {
			get {
				// GetObject returns null when no resource has this name, and the cast then passes
				// null through; an object of another type makes the cast throw
				// InvalidCastException.
				object obj = ResourceManager.GetObject("Exit", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   System.Drawing.Bitmap に類似した型のローカライズされたリソースを検索します。
		/// </summary>
		internal static System.Drawing.Bitmap ImportAudio {
			get {
				// Same lookup as Exit. The name string must match the embedded resource name
				// exactly, because the default ResourceManager lookup is case-sensitive.
				object obj = ResourceManager.GetObject("ImportAudio", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   System.Drawing.Bitmap に類似した型のローカライズされたリソースを検索します。
		/// </summary>
		internal static System.Drawing.Bitmap RecAudio {
			get {
				object obj = ResourceManager.GetObject("RecAudio", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   System.Drawing.Bitmap に類似した型のローカライズされたリソースを検索します。
		/// </summary>
		internal static System.Drawing.Bitmap Redo {
			get {
				object obj = ResourceManager.GetObject("Redo", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   System.Drawing.Bitmap に類似した型のローカライズされたリソースを検索します。
		/// </summary>
		internal static System.Drawing.Bitmap Save {
			get {
				object obj = ResourceManager.GetObject("Save", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   System.Drawing.Bitmap に類似した型のローカライズされたリソースを検索します。
		/// </summary>
		internal static System.Drawing.Bitmap Undo {
			get {
				object obj = ResourceManager.GetObject("Undo", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   System.Drawing.Bitmap に類似した型のローカライズされたリソースを検索します。
		/// </summary>
		internal static System.Drawing.Bitmap VolDown {
			get {
				object obj = ResourceManager.GetObject("VolDown", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   System.Drawing.Bitmap に類似した型のローカライズされたリソースを検索します。
		/// </summary>
		internal static System.Drawing.Bitmap VolUp {
			get {
				object obj = ResourceManager.GetObject("VolUp", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   System.Drawing.Bitmap に類似した型のローカライズされたリソースを検索します。
		/// </summary>
		internal static System.Drawing.Bitmap zoom_in {
			get {
				// zoom_in and zoom_out follow the same pattern, and their underscores must appear
				// in the resource names as written here.
				object obj = ResourceManager.GetObject("zoom_in", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   System.Drawing.Bitmap に類似した型のローカライズされたリソースを検索します。
		/// </summary>
		internal static System.Drawing.Bitmap zoom_out {
			get {
				// Like every other property here, this calls GetObject on each read and does not
				// store the bitmap in a field of this class.
				object obj = ResourceManager.GetObject("zoom_out", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
	}
}
