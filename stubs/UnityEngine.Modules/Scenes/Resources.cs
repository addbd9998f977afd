// Stand-in for UnityEngine's Resources and ResourceRequest (Unity assets), written for this project's scripts: resources are files under a folder on disk.
using System;
using System.IO;

namespace UnityEngine
{
    // A resource is a file under RootFolder, named by its path with or without the extension, loaded as a TextAsset.
    public static class Resources
    {
        private static string _rootFolder;

        static Resources()
        {
            StandInEngine.Cleared += () => _rootFolder = null;
        }

        // stand-in only: the folder resources are read from; by default <AppContext.BaseDirectory>/Resources.
        public static string RootFolder
        {
            get { return _rootFolder ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
            set { _rootFolder = value; }
        }

        public static Object Load(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            string full = Path.Combine(RootFolder, path);
            string file = null;
            if (File.Exists(full))
            {
                file = full;
            }
            else
            {
                string folder = Path.GetDirectoryName(full);
                string bare = Path.GetFileName(full);
                if (Directory.Exists(folder))
                {
                    foreach (string candidate in Directory.EnumerateFiles(folder))
                    {
                        if (Path.GetFileNameWithoutExtension(candidate) == bare)
                        {
                            file = candidate;
                            break;
                        }
                    }
                }
            }
            if (file == null)
            {
                return null;
            }
            TextAsset asset = new TextAsset(File.ReadAllBytes(file));
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }

        // Finishes on a later frame.
        public static ResourceRequest LoadAsync(string path)
        {
            ResourceRequest request = new ResourceRequest();
            ModuleFrame.Later(() =>
            {
                request.asset = Load(path);
                request.Finish();
            });
            return request;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
