using Ion.Common;
using Ion.Framework;
using Ion.DataProcessing;
using VelmeRio.DataSources;

namespace VelmeRio.DataSources
{
}
