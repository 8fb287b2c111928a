/*
 * Checks Common's static helpers and AirplaneData's roster lookup against small hand-built data.
 * It covers plane locks and stored states, price bands and tips per level for Android and iOS, pay
 * index parsing, opening a range of campaign missions, CSV loading from the streaming assets
 * folder, transform helpers and the resurrection counter.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CommonTests : SceneTest
{
	static AirplaneData.AirplaneInfo Plane(int price) => new AirplaneData.AirplaneInfo { price = price };

	[Fact]
	public void PlaneRosterReadsLocksAndStates()
	{
		AirplaneData asset = Make<AirplaneData>();
		asset.airplaneList = new[] { Plane(0), Plane(10), Plane(20) };
		Host.AddAsset("AirplaneData", asset.gameObject);
		PlayerPrefs.SetInt(Common.TAG_FIRST_EDIT_NICKNAME + 2, 1);

		// m_lock is true for the free plane and for plane 2, whose key
		// Common.TAG_FIRST_EDIT_NICKNAME + 2 is set to 1, and false for plane 1.
		Assert.Equal(new[] { true, false, true }, AirplaneData.Find().airplaneList.Select(p => p.m_lock));
		AirplaneData.SetPlaneState(1, 1);
		// After plane 1 is set to state 1, FindPlaneWithState(5, 0) gives 2 and
		// FindPlaneWithState(10, 1) gives 1. ClearPlanesState then brings plane 1 back to 0.
		Assert.Equal(2, AirplaneData.FindPlaneWithState(5, 0));
		Assert.Equal(1, AirplaneData.FindPlaneWithState(10, 1));
		AirplaneData.ClearPlanesState();
		Assert.Equal(0, AirplaneData.GetPlaneState(1));
	}

	[Fact]
	public void PlaneRosterPrefersTaggedDataAndFindsNoneUnaffordable()
	{
		// AddAsset returns the registered asset, so the untagged roster can be filled inline. Find
		// still returns the roster tagged "AirplaneData" over it.
		Host.AddAsset("AirplaneData", Make<AirplaneData>()).airplaneList = new[] { Plane(0) };
		AirplaneData tagged = Make<AirplaneData>("AirplaneData");
		tagged.airplaneList = new[] { Plane(0), Plane(10) };
		AirplaneData.SetPlaneState(1, 3);

		Assert.Same(tagged, AirplaneData.Find());
		// Plane 1, the only plane in state 3, costs 10; asking with 9 yields -1.
		Assert.Equal(-1, AirplaneData.FindPlaneWithState(9, 3));
	}

	[Fact]
	public void PricesTipsAndPayIndex()
	{
		int payIndex = -1;
		// Level 20 costs 5 on Android and sets payIndex to 2. The tip quotes that price with the
		// 19-24 range, while iOS charges 25 for the same pack.
		Assert.Equal(5, Common.getPayMoneyAndroid(20, ref payIndex));
		Assert.Equal(2, payIndex);
		Assert.Equal("花费5元，解锁19-24关", Common.getPayAndroidTip(20, ref payIndex));
		Assert.Equal(25, Common.getPayMoneyIOS(20));
		Assert.Equal("花费25元，19-24关打包解锁", Common.getPayIOSTip(20));
		// "004" parses to 4 for the HGAME SDK; "010" gives -1.
		Assert.Equal(4, Common.getPayIndex("004", Common.ANDROID_PAY_SDK_HGAME));
		Assert.Equal(-1, Common.getPayIndex("010", Common.ANDROID_PAY_SDK_HGAME));
	}

	/// <summary>
	/// Rows trace the band edges: level 12 costs 2/6; 13-18 cost 3/15 with index 1; 19 costs 5/25
	/// with index 2; 25-28 cost 10/10 with index 3. Level 29 costs 0 on Android and leaves the
	/// starting index 9 unchanged.
	/// </summary>
	[Theory]
	[InlineData(12, 2, 0, 6)]
	[InlineData(13, 3, 1, 15)]
	[InlineData(18, 3, 1, 15)]
	[InlineData(19, 5, 2, 25)]
	[InlineData(25, 10, 3, 10)]
	[InlineData(28, 10, 3, 10)]
	[InlineData(29, 0, 9, 10)]
	public void PriceBandEdges(int level, int android, int payIndex, int ios)
	{
		int index = 9;
		Assert.Equal(android, Common.getPayMoneyAndroid(level, ref index));
		Assert.Equal(payIndex, index);
		Assert.Equal(ios, Common.getPayMoneyIOS(level));
		Assert.Contains(ios + "元", Common.getPayIOSTip(level));
	}

	[Fact]
	public void OpeningLevelsOpensTheRangeOfTheCampaign()
	{
		// The call made before any CampaignData exists must not throw.
		Common.openMissionData(0, 3);
		CampaignData campaign = Make<CampaignData>("CampaignData");
		campaign.missionData = Enumerable.Range(0, 6).Select(i => new MissionData()).ToArray();

		// The range end is exclusive: (2, 5) opens indices 2, 3 and 4, and index 5 stays closed.
		Common.openMissionData(2, 5);

		Assert.Equal(new[] { false, false, true, true, true, false }, campaign.missionData.Select(m => m.status == MissionData.Status.Open));
	}

	[Fact]
	public void CsvRowsAreKeyedByColumnZeroAndNamedByHeaderRowTwo()
	{
		Application.streamingAssetsPath = Directory.CreateTempSubdirectory().FullName;
		// Row one supplies the column names and data rows are keyed by column 0. The duplicate key
		// 1 is overwritten by the later row, so HP reads "12". A data row shorter than the header
		// throws IndexOutOfRangeException.
		File.WriteAllText(Application.streamingAssetsPath + "/units.csv", "id,name,hp\nID,Name,HP\nint,string,int\n1,tank,10\n2,jeep,5\n1,heavy tank,12\n");
		File.WriteAllText(Application.streamingAssetsPath + "/short.csv", "a,b\nA,B\nx,y\n1\n");

		var rows = Common.ParserCSV("units.csv");

		Assert.Equal(2, rows.Count);
		Assert.Equal("jeep", rows["2"]["Name"]);
		Assert.Equal("12", rows["1"]["HP"]);
		Assert.Throws<System.IndexOutOfRangeException>(() => Common.ParserCSV("short.csv"));
	}

	[Fact]
	public void SceneHelpersSumPositionsAndResetChildren()
	{
		GameObject parent = new GameObject { layer = 5 };
		parent.transform.position = new Vector3(1, 2, 7);
		GameObject child = new GameObject();
		child.transform.position = new Vector3(3, 4, 0);
		child.transform.parent = parent.transform;

		// The result is the x and y of parent and child added, (1,2)+(3,4) = (4,6); z is dropped.
		Vector2 sum = Common.getRealPosition(child.transform);
		Assert.Equal((4f, 6f), (sum.x, sum.y));

		// GameObjectAddChild returns the child, moves it onto the parent's position and gives it
		// the parent's layer 5.
		Assert.Same(child, Common.GameObjectAddChild(parent, child));
		Assert.True(child.transform.position == parent.transform.position);
		Assert.Equal(5, child.layer);
	}

	[Fact]
	public void ResurrectionsAddUp()
	{
		// SetResurrectionNum adds its argument to the count: 0 + 3 - 1 = 2.
		Assert.Equal(0, Common.GetResurrectionNum());
		Common.SetResurrectionNum(3);
		Common.SetResurrectionNum(-1);
		Assert.Equal(2, Common.GetResurrectionNum());
	}
}
