/*
 * Names the stores it needs and is told when loading is ready.
 */
using System.Collections.Generic;

namespace Zenmerio.Common
{
    public interface ILoadSynchTarget
    {
        IEnumerable<IGetStore> GetStoresNeededForLoad();
        void SynchronizerSaysReady();
    }
}
