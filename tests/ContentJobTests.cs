using System;
using System.IO;
using System.Linq;
using Valvinix.DL2.Management.Server.Control;
using Valvinix.DL2.Management.Services.Client.ContentService;
using Xunit;

namespace Valvinix.DL2.Tests
{
	/// <summary>
	/// The content jobs through the program's own proxies, against the fixture stand-in.
	/// </summary>
	[Collection("Discovery")]
	public class ContentJobTests : IClassFixture<StandInFixture>
	{
		private readonly StandInFixture server;

		public ContentJobTests(StandInFixture server)
		{
			this.server = server;
		}

		[Fact]
		public void PublicAndPrivateFoldersAndTheirFilesAreListed()
		{
			RemoteFolderProxy folders = new RemoteFolderProxy();
			string[] publicFolders = folders.GetItemListInFolder(StandInFixture.Address, AccessType.Public, "").Select(f => f.Name).OrderBy(n => n).ToArray();
			Assert.Equal(new[] { "Clips", "Loops", "Stills" }, publicFolders);
			Assert.NotEmpty(folders.GetItemListInFolder(StandInFixture.Address, AccessType.Private, ""));

			FileData[] files = new RemoteMediaFileProxy().GetItemListInFolder(StandInFixture.Address, AccessType.Public, "Clips").Cast<FileData>().ToArray();
			Assert.Contains(files, f => f.Name == "testsrc.mpg" && f.Size == new FileInfo(Path.Combine(server.PublicFolder, "Clips/testsrc.mpg")).Length);
		}
	}
}
