/*
 * Marker image type; the game loop scrolls and recycles Cloud instances by type.
 */
using System.Windows.Controls;

namespace VelmeRio
{
    public class Cloud : Image
    {
        public Cloud()
        {

        }
    }
}
