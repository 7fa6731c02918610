/*
 * Gathers the embedded image versions under a resource path prefix into a group keyed by file
 * path, and starts loading each version's bitmap. The group gets a task that completes once all
 * loads finish. A null provider or prefix yields null, and a prefix with no versions yields an
 * empty group with no task.
 */
using Zenmerio.Common.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zenmerio.Common.Graphics.ImageVersions
{
    public static class ImageVersionGroups
    {
        public static ImageVersionGroup CreateLoadRequested(ResourceProvider provider, string pathPrefix, BitmapLoadStyle[] acceptableLoadStyles)
        {
            ImageVersionGroup group = null;
            if (provider != null && pathPrefix != null)
            {
                List<ImageVersion> versions = ImageVersionSelector.AllVersions(provider.CurrentAssembly, pathPrefix);
                var dictionary = new Dictionary<String, ImageVersion>();

                if (versions.IsNullOrEmpty())
                {
                    group = new ImageVersionGroup(pathPrefix, dictionary, null);
                }
                else
                {
                    foreach (ImageVersion v in versions)
                    {
                        var path = v.File;
                        // Versions sharing a file path overwrite earlier ones here, but the loop
                        // below still starts one load per list entry.
                        dictionary[path] = v;
                    }

                    var tasks = new Task[versions.Count];
                    int i = 0;
                    foreach (ImageVersion v in versions)
                    {
                        Task t = Bitmap.LoadMaybeAsync(v.File, provider, acceptableLoadStyles);
                        tasks[i] = t;
                        i++;
                    }

                    // WhenAll completes only after every started load completes, and it faults if
                    // any of them faults.
                    var task = Task.WhenAll(tasks);
                    group = new ImageVersionGroup(pathPrefix, dictionary, task);
                }
            }
            return group;
        }
    }
}
