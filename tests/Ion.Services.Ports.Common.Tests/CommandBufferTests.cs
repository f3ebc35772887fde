/*
 * Checks that a CommandBuffer made with size 8 accepts a ValidSize of 8, throws on 9 while keeping
 * 8, and that Reset sets it back to 0.
 */
using System;
using Ion.Services.Ports.Common;
using Xunit;

namespace Ion.Services.Ports.Common.Tests
{
    public class CommandBufferTests
    {
        [Fact]
        public void ValidSizeStaysWithinTheBufferAndResetClearsIt()
        {
            var buffer = new CommandBuffer(8);

            buffer.ValidSize = 8;
            Assert.Throws<Exception>(() => buffer.ValidSize = 9);
            Assert.Equal(8, buffer.ValidSize);

            buffer.Reset();
            Assert.Equal(0, buffer.ValidSize);
        }
    }
}
