// Stand-in for System.Web.Optimization (the Microsoft.AspNet.Web.Optimization package is not served
// here). It only keeps the bundles that BundleConfig registers: nothing is bundled, minified or served.
using System.Collections.Generic;

namespace System.Web.Optimization
{
    public class Bundle
    {
        public Bundle(string virtualPath)
        {
            Path = virtualPath;
            Files = new List<string>();
        }
        public string Path { get; private set; }
        public List<string> Files { get; private set; }
        public Bundle Include(params string[] virtualPaths)
        {
            Files.AddRange(virtualPaths);
            return this;
        }
    }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath) { }
    }

    public class StyleBundle : Bundle
    {
        public StyleBundle(string virtualPath) : base(virtualPath) { }
    }

    public class BundleCollection : List<Bundle>
    {
    }

    public static class BundleTable
    {
        private static readonly BundleCollection bundles = new BundleCollection();
        public static BundleCollection Bundles { get { return bundles; } }
    }
}
