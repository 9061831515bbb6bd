/*
 * Starts the host straight in the Loading scene and checks that its counter rises from 0 before
 * the InGame scene loads.
 */
using Xunit;

namespace Program.Tests
{
	public class LoadingTests
	{
		[Fact]
		public void LoadingCountsUpThenLoadsInGame()
		{
			string output = new Game().Play("scene Loading", "show LoadingText", "wait 2", "show LoadingText", "wait 1");
			Assert.Contains("LoadingText = Loading...0", output);
			Assert.Matches(@"LoadingText = Loading\.\.\.[1-9]\d*", output);
			Assert.Contains("[Scene] InGame", output);
		}
	}
}
