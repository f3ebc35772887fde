using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Point_to_Point;
using Ion.Services.Media.Common;

namespace Ion.Services.Media
{
}
