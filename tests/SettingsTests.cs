/*
 * Unit tests pin the setter rules of StressCPU, StressHeap and MonkeyTest: CPU percentages outside
 * 0 to 100 leave the stored value unchanged, the heap file name is empty until set, and null file
 * names or class ids throw ArgumentNullException.
 */
using System;
using Xunit;

namespace Target2Stress.Tests
{
    public class StressCPUTests
    {
        [Fact]
        public void PercentageOutsideZeroToHundredKeepsEarlierValue()
        {
            StressCPU stressCPU = new StressCPU();
            stressCPU.setStressCPUPercentage(100);
            Assert.Equal(100, stressCPU.getStressCPUPercentage());

            // 101 and -1 sit just outside 0 to 100, so each must leave the 100 set above in place.
            stressCPU.setStressCPUPercentage(101);
            Assert.Equal(100, stressCPU.getStressCPUPercentage());
            stressCPU.setStressCPUPercentage(-1);
            Assert.Equal(100, stressCPU.getStressCPUPercentage());

            // 0 is the lower bound and must be accepted, showing the range is inclusive.
            stressCPU.setStressCPUPercentage(0);
            Assert.Equal(0, stressCPU.getStressCPUPercentage());
        }
    }

    public class StressHeapTests
    {
        [Fact]
        public void FileModeOnlyOnceAFileNameIsSet()
        {
            StressHeap stressHeap = new StressHeap();
            stressHeap.setCustomValues(4096, 16, 1024);
            // Custom values alone set no file name, so its length stays 0.
            Assert.Equal(0, stressHeap.getFileNameLength());

            stressHeap.setHAFileName("heap.haf");
            Assert.True(stressHeap.getFileNameLength() > 0);
        }

        [Fact]
        public void NullFileNameIsRejected()
        {
            Assert.Throws<ArgumentNullException>(() => new StressHeap().setHAFileName(null));
        }
    }

    public class MonkeyTestTests
    {
        [Fact]
        public void NullClassIdIsRejected()
        {
            Assert.Throws<ArgumentNullException>(() => new MonkeyTest().setValues(null, 10));
        }
    }
}
