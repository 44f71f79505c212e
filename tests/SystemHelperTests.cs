/*
 * Checks checkHDDLowerLimitCapacity, which takes a drive root and a limit in megabytes. A 1 MB
 * limit passes, free space plus 1024 MB fails, and a drive that does not exist counts as too
 * little.
 */
using System.IO;
using Xunit;

namespace SWANApplication.Tests
{
	public class SystemHelperTests
	{
		[Fact]
		public void StartsWhenTheDriveHasMoreThanTheLimit()
		{
			string root = Path.GetPathRoot(Path.GetTempPath());
			// Free space in MB, to match the limit argument.
			long freeMB = new DriveInfo(root).AvailableFreeSpace / 1024 / 1024;

			Assert.True(SystemHelper.checkHDDLowerLimitCapacity(root, 1));
			Assert.False(SystemHelper.checkHDDLowerLimitCapacity(root, freeMB + 1024));
		}

		[Fact]
		public void ADriveThatDoesNotExistCountsAsTooLittleSpace()
		{
			Assert.False(SystemHelper.checkHDDLowerLimitCapacity("Q:\\no-such-drive", 1));
		}
	}
}
