/*
 * Marker image type; the game loop scrolls Pipe instances and collides with them.
 */
using System.Windows.Controls;

namespace VelmeRio
{
    public class Pipe : Image
    {
        public Pipe()
        {

        }
    }
}
