/*
 * Marker image type; the game loop treats Ground instances as obstacles.
 */
using System.Windows.Controls;

namespace VelmeRio
{
    public class Ground : Image
    {
        public Ground()
        {

        }
    }
}
