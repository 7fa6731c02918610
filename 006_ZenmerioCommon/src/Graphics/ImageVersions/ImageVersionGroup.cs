using System.Collections.Generic;
using System.Threading.Tasks;
using Zenmerio.Common.Resources;

namespace Zenmerio.Common.Graphics.ImageVersions
{
    public class ImageVersionGroup
    {
        public LoadState MyLoadState
        {
            get
            {
                var ret = LoadState.Loaded;
                // With no load task the group counts as loaded.
                if (LoadTask != null)
                {
                    // A faulted or canceled task also counts as loading, since only
                    // RanToCompletion means loaded.
                    if (LoadTask.Status != TaskStatus.RanToCompletion)
                    {
                        ret = LoadState.Loading;
                    }
                }

                return ret;
            }
        }

        public string PathPrefix { get; set; }
        public System.Threading.Tasks.Task LoadTask { get; set; }

        // this is private to the class so that users of the class aren't able to mutate it
        //  you might want to change the signature for this during the constructor, since it's supposed to be RO afterwards
        //  and it's not a terrible idea to make it appear that way in the function signature
        Dictionary<string, ImageVersion> ImageVersions { get; set; }

        public ImageVersionGroup(string pathPrefix, Dictionary<string, ImageVersion> versions, Task loadTask)
        {
            this.PathPrefix = pathPrefix;
            // The dictionary is stored as passed, not copied.
            this.ImageVersions = versions;
            this.LoadTask = loadTask;
        }
    }

    public class ImageVersionGroupLoadInfo
    {
        //  the path of the folder that contains these images
        public string Path { get; set; }
        // which PCL Special dir are we going to search under
        public ResourceProvider Provider { get; set; }
        // For all the elements we search, do they need to have the same relative paths under our knowledge of the
        //  RootDirectories
        // e.g. if we're searching on the first image in a gallery, we want the images in the bottom slide,
        //  the rules for reading file versions are different
        public BitmapLoadStyle[] AcceptableLoadStyles { get; set; }
        public ImageVersionGroupLoadInfo(string path, ResourceProvider provider, BitmapLoadStyle[] acceptableLoadStyles)
        {
            this.Path = path;
            this.Provider = provider;
            this.AcceptableLoadStyles = acceptableLoadStyles;
        }
    }
}
