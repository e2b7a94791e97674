#pragma warning disable 1591

namespace VELVERO {
	
	public partial class Resource : _Microsoft.Android.Resource.Designer.ResourceConstant {
		
		public Resource() {
		}
	}
}
#pragma warning restore 1591
