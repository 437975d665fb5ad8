using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using netDumbster.smtp;
using Xunit;

public class EditorTests
{
	const string Board = "Canvas/Chessboard/Layout/";
	const string View = "Canvas/NewView/";

	static List<FragmentData> Saved()
	{
		DataManager_SkinSeed.IsEditting = true;
		return new DataManager_SkinSeed().sd_Skins;
	}

	static string NewFragment()
	{
		Play.Start("SkinEditor");
		return Play.Run("click Canvas/BrowseView/New");
	}

	[Fact]
	public void MakeAFragmentPaintMoveDeleteSetItsPlaceAndSaveIt()
	{
		NewFragment();
		Play.Run("click " + View + "Brushes/#2", "click " + Board + "#0", "click " + Board + "#1", "click " + Board + "#2");
		Play.Run("click " + View + "Select", "click " + Board + "#0", "click " + Board + "#1", "click " + View + "Down");
		Play.Run("click " + Board + "#2", "click " + View + "Delete", "click " + View + "Select");
		Play.Run("click " + View + "Others", "click " + View + "OthersInfoBar/LevelMore", "click " + View + "OthersInfoBar/StageMore", "click " + View + "OthersInfoBar/NextPos");
		Play.Run("click " + View + "LinesMore", "click " + View + "Save");

		FragmentData saved = Saved().Last();
		Assert.Equal(new byte[] { 0, 0, 0, 2, 2, 0, 0, 0 }, new byte[] { saved.data[0, 0], saved.data[0, 1], saved.data[0, 2], saved.data[1, 0], saved.data[1, 1], saved.data[1, 2], saved.data[4, 0], saved.data[4, 7] });
		Assert.Equal(5, saved.data.GetLength(0));
		Assert.Equal(new[] { 1, 1, 2 }, new[] { saved.level, saved.stage, saved.pos });
	}

	[Fact]
	public void BrowseCopyReorderAndRemoveKeepTheSavedTable()
	{
		Play.Start("SkinEditor");
		int count = DataManager_SkinSeed.instance.sd_Skins.Count;
		List<FragmentData> level0 = DataManager_SkinSeed.instance.sd_Skins.Where(f => f.level == 0).ToList();
		Assert.True(level0.Count >= 2);

		Play.Run("click Canvas/BrowseView/Copy", "click " + View + "Save", "click " + View + "Back");
		Assert.Equal(count + 1, Saved().Count);

		Play.Run("click Canvas/BrowseView/MoveRight");
		Assert.Equal(new[] { level0[1].id, level0[0].id }, Saved().Where(f => f.level == 0).Take(2).Select(f => f.id));

		Assert.Contains("\"2/", Play.Run("screen"));
		Play.Run("click Canvas/BrowseView/Remove");
		Assert.DoesNotContain(Saved(), f => f.id == level0[0].id);

		Play.Run("click Canvas/BrowseView/LevelRight");
		Assert.Contains("难度级别 \"1\"", Play.Run("screen"));
		Assert.Contains("Cover", Play.Run("click Canvas/BrowseView/GoToPlay", "screen"));
	}

	[Fact]
	public void ASelectionThatWouldLeaveTheBoardDoesNotMove()
	{
		NewFragment();
		Play.Run("click " + View + "Brushes/#3", "click " + Board + "#8", "click " + View + "Select", "click " + Board + "#8", "click " + View + "Left");
		byte[,] data = SkinEditor.instance.chessboard.fdata.data;
		Assert.Equal(3, data[1, 0]);
		Assert.Equal(0, data[0, 7]);
	}

	[Fact]
	public void VariantsSwapTheFourColoursOnlyAndLeaveTheSourceAlone()
	{
		Play.Start("SkinEditor");
		FragmentData f = new FragmentData();
		f.data = new byte[,] { { 1, 2, 3, 4, 0, 5, 6, 12 } };
		byte[,] v = f.Get变种();
		Assert.Equal(new byte[] { 1, 2, 3, 4 }, new[] { v[0, 0], v[0, 1], v[0, 2], v[0, 3] }.OrderBy(b => b));
		Assert.Equal(new byte[] { 0, 5, 6, 12 }, new[] { v[0, 4], v[0, 5], v[0, 6], v[0, 7] });
		Assert.Equal(1, f.data[0, 0]);
	}

	[Fact]
	public void TheFragmentTableIsMailedToTheConfiguredServer()
	{
		using (SimpleSmtpServer server = SimpleSmtpServer.Start(new Random().Next(20000, 40000)))
		{
			Environment.SetEnvironmentVariable("MAIL_HOST", "127.0.0.1");
			Environment.SetEnvironmentVariable("MAIL_PORT", server.Configuration.Port.ToString());
			Play.Start("SkinEditor");
			Play.Run("click Canvas/BrowseView/SendEmail");
			for (int i = 0; i < 100 && server.ReceivedEmailCount == 0; i++)
				Thread.Sleep(100);
			Assert.Equal(1, server.ReceivedEmailCount);
			Assert.Contains("SkinSeed_II", server.ReceivedEmail[0].Data);
		}
	}
}
