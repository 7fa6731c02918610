using Zenmerio.Common;
using Zenmerio.Common.UserData;

namespace Zenmerio.DataLayer.UserData
{
}
