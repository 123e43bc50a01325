// Stand-in for Xamarin.Forms.Xaml: the XAML namespaces (xmlns) and the .NET namespaces their types are in.
// One table for the XAML loader (Xaml.cs) and the XAML build step (stubs/Forms.Generator links this file).
namespace Xamarin.Forms.Xaml
{
    static class Xmlns
    {
        const string DX = "http://schemas.devexpress.com/xamarin/2014/forms/";

        /// <summary>The .NET namespace of a XAML namespace (default = Xamarin.Forms; clr-namespace; using; the DevExpress schemas); null when unknown.</summary>
        internal static string ClrNamespace(string uri)
        {
            if (uri == "http://xamarin.com/schemas/2014/forms") return "Xamarin.Forms";
            if (uri.StartsWith(DX))
                switch (uri.Substring(DX.Length))
                {
                    case "editors": return "DevExpress.XamarinForms.Editors";
                    case "datagrid": return "DevExpress.XamarinForms.DataGrid";
                    case "navigation": return "DevExpress.XamarinForms.Navigation";
                    case "collectionview": return "DevExpress.XamarinForms.CollectionView";
                }
            if (uri.StartsWith("clr-namespace:")) return uri.Substring(14).Split(';')[0].Trim();
            if (uri.StartsWith("using:")) return uri.Substring(6).Trim();
            return null;
        }
    }
}
