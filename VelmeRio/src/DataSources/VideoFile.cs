using ComONE;
using DShowNET;
using Ion.Framework;
using Ion.Common;
using Ion.DataProcessing;
using Ion.Common.Configuration;

namespace VelmeRio.DataSources
{
}
