/*
 * Plays scripted games from a fresh Game.NewGame(1) start and checks what the military screens
 * print. Each test feeds Game.Play one command list built with the Open and Close shortcuts and
 * the Card and Design path prefixes, then pulls label values out of the output with Values and
 * turns money or count texts into numbers with Millions. Values matches a label by its last path
 * segment, either at a line start or after a slash, so a show of a whole group can be read through
 * the names of the labels inside it. Assertions index the arrays by the order of the show
 * commands, so adding or removing a show shifts later indexes.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Program.Tests
{
	// The military window (J16-J23), played from a new game as South Korea: missiles, designs, production, missile defence,
	// technology, the nuclear programme and satellites.
	public class MilitaryTests
	{
		/// <summary>
		/// Most scripts close the window before a wait and reopen it to read what changed in the
		/// meantime.
		/// </summary>
		const string Open = "call GameManager.RightButtonClicked 1", Close = "click MilitaryWindowCloseButton";
		/// <summary>
		/// Path prefixes of the cloned missile card and design entry. Show commands need the full
		/// path, while Values needs only the last segment.
		/// </summary>
		const string Card = "MilitaryManageView/PREF_MissileManageObject(Clone)/", Design = "MilitaryDesignListView/PREF_DesignGroupObject(Clone)/";

		// The texts shown for the labels of that name, in order ("[hidden]" kept).
		static string[] Values(string output, string label) =>
			Regex.Matches(output.Replace("\r", ""), @"(?:^|/)" + label + @" = (.*)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();

		/// <summary>
		/// Takes the first signed number with commas and an optional decimal part, then drops the
		/// commas: "M$ 1,234.56" gives 1234.56 and "60,000" gives 60000. The invariant culture
		/// keeps the dot as the decimal point. A text with no digit or comma leaves an empty match,
		/// and the parse throws.
		/// </summary>
		static double Millions(string text) => double.Parse(Regex.Match(text, @"-?[\d,]+\.?\d*").Value.Replace(",", ""), CultureInfo.InvariantCulture);

		[Fact]
		public void J16_MissilesActivateReorderAndShowTheirDetail()
		{
			// A serial attack runs (20 missiles at North Korea) until the missile's slot changes.
			string output = new Game().Play(Game.NewGame(1), "touch Country2", "call GameManager.RightButtonClicked 4", "type ATLaunchingCountInput 20",
				"call GameManager.AttackInputChanged", "call GameManager.AttackInputCompleted", "call GameManager.LaunchButtonClicked", Open, "show MilitaryWindow/MMBudgetNum", "show " + Card + "MMName",
				// With one missile the order button does nothing, so a click on the next card swaps nothing.
				"click MilitaryManageObjectButton left=true", "show WrongLabelUI", "click MilitaryManageObject orderNum=1",
				"click MilitaryManageObjectButton left=false", "show " + Card + "MMMSlotTag", "click MilitaryManageObjectButton left=false", "show " + Card + "MMMSlotTag",
				"click MMDetailOpenButton", "show MilitaryMissileDetailPanel", "show MilitaryMissileDetailText", "click MilitaryMissileDetailBack", "show MilitaryMissileDetailPanel",
				"call GameManager.MilitaryTabButtonClicked 2", "click DesignGroupObject type=1", "call GameManager.MilitaryTabButtonClicked 0",
				"click MilitaryManageObjectButton left=true", "click MilitaryManageObject orderNum=1", "show " + Card + "MMName",
				Close, "show MilitaryWindow/MMBudgetNum",
				// The new design, not active, now comes first: launches (3, then 3 more) take from the active missile only.
				"touch Country2", "call GameManager.RightButtonClicked 4", "type ATLaunchingCountInput 3", "call GameManager.AttackInputChanged",
				"call GameManager.AttackInputCompleted", "call GameManager.LaunchButtonClicked", "wait 6", "call GameManager.LaunchButtonClicked", "show ATSlotCount0", Open, "show " + Card + "MMCountNum");
			// The first budget is printed while the window is open; the second, after Close, keeps
			// its text with a [hidden] suffix.
			Assert.Matches(@"^M\$ [\d,]+\.\d+$", Values(output, "MMBudgetNum")[0]);
			Assert.EndsWith("[hidden]", Values(output, "MMBudgetNum")[1]);
			// The first click on the order button stops the 20-missile serial attack started
			// before Open.
			Assert.Equal("The serial attack stopped because the missile slot changed.", Values(output, "WrongLabelUI")[0]);
			// Read from the two shows of the MMMSlotTag group: no slot after one right click, slot
			// 1 after the second.
			Assert.Equal(new[] { "-", "1" }, Values(output, "MMMSlotNum"));
			// The detail name while the panel is open, then with [hidden] after the back button.
			Assert.Equal(new[] { "New missile 1", "New missile 1 [hidden]" }, Values(output, "MMissileDetailName"));
			// The escaped backslash-n in the pattern matches the literal \n that the output prints
			// between lines.
			Assert.Matches(@"^Damage : 100\\nRange : 1200 km\\n", Values(output, "MilitaryMissileDetailText")[0]);
			// The card name before a design is created, then the first card after it, which is the
			// new design.
			Assert.Equal(new[] { "New missile 1", "New missile" }, Values(output, "MMName"));
			// Worked: 158 missiles at the start, 5 fired by the serial attack before it stopped,
			// then 3 and 3 more: 158 - 5 - 3 - 3 = 147.
			Assert.Equal("147", Values(output, "ATSlotCount0").Last());
			// The new design, now first, has no missiles yet.
			Assert.Equal("0", Values(output, "MMCountNum")[0]);
		}

		[Fact]
		public void J17_ANewDesignIsRenamedAndItsFiguresFollowItsParts()
		{
			string output = new Game().Play(Game.NewGame(1), Open, "call GameManager.MilitaryTabButtonClicked 2",
				"click DesignGroupObject type=1", "click DesignGroupObject order=1 type=0", "show MilitaryDesignAssStats",
				"type MilitaryDesignAssMissileNameInput Hyunmoo", "call GameManager.MissileNameChanger", "show " + Design + "DesignName",
				// The first design cannot move further left; a part above the science level (2) cannot be chosen.
				"call DesignGroupObject.ProducingOrderToLeftClicked", "show " + Design + "DesignName",
				"call GameManager.OpenPartSelectionWindow 0", "call GameManager.PartChangeAskOKButtonClicked",
				"click PartSelectionObject1007", "show PWDetailSelectDisabled", "show PWCover",
				"click PartSelectionObject1005", "call GameManager.PartSelectButtonClicked", "call GameManager.CompletePartSelection",
				"show MilitaryDesignAssStats", "show MilitaryDesignPartOpenTitleWH",
				// The chosen design stays chosen when it moves right.
				"click DesignGroupObject order=0 type=0", "call DesignGroupObject.ProducingOrderToRightClicked", "show MilitaryDesignAssStats");
			// Both design-name shows, after the rename and after the left-move attempt, print the
			// same text. The rename itself is checked in the raw output below.
			Assert.Equal(new[] { "New missile 1", "New missile 1" }, Values(output, "DesignName"));
			Assert.Contains("changed name Hyunmoo", output);
			Assert.Equal("Requires science level 3.", Values(output, "PWDetailSelectDisabled")[0]);
			string[] stats = Values(output, "MilitaryDesignAssStats");
			// Stats before any part change: damage 100 and weight 11.5 t.
			Assert.StartsWith(@"Damage : 100\nRange : 1200 km\nThrust : 60\nWeight : 11.5 t", stats[0]);
			// After part 1005, the Bunker-Buster Warhead: damage 500 and weight 12.4 t, with range
			// and thrust unchanged.
			Assert.StartsWith(@"Damage : 500\nRange : 1200 km\nThrust : 60\nWeight : 12.4 t", stats[1]);
			Assert.Equal("Bunker-Buster Warhead", Values(output, "MilitaryDesignPartOpenTitleWH").Last());
			// After design order 0 is selected and moved right, the stats shown are again those
			// with damage 100.
			Assert.StartsWith(@"Damage : 100\n", stats[2]);
		}

		[Fact]
		public void J18_ProductionWarnsOverTheBudgetAndFinishesOverDays()
		{
			string output = new Game().Play(Game.NewGame(1), Open, "call GameManager.MilitaryTabButtonClicked 2", "call GameManager.OpenMissileProductionWindow",
				"click MissileProduceCountButton num=5", "click MissileProduceArrowButton buttonCode=2",
				"show MPOrderButtonLabel", "show MPInfo",
				// Orders beyond 10 % and 15 % of GDP ask first; cancelling them orders nothing.
				"type MPInputButton 40000", "call GameManager.UpdateProductionCountByDirectInput", "click MissileProduceOrderButton orderButton=true",
				"show ProdWarningText", "click MissileProduceWarningProceedNoButton",
				"type MPInputButton 60000", "call GameManager.UpdateProductionCountByDirectInput", "click MissileProduceOrderButton orderButton=true",
				"show ProdWarningText", "click MissileProduceWarningProceedNoButton",
				"show MilitaryWindow/MMBudgetNum", "click MissileProduceCountButton num=2", "click MissileProduceOrderButton orderButton=true",
				"show MilitaryWindow/MMBudgetNum", "show " + Design + "DesignScheduledNum", "show " + Design + "DesignCountNum",
				Close, "wait 25", Open, "show " + Card + "MMProductionStatus", "show " + Card + "MMCountNum", "show MilitaryWindow/MMBudgetNum",
				"call GameManager.MilitaryTabButtonClicked 2", "call GameManager.OpenMissileProductionWindow",
				"type MPInputButton 60000", "call GameManager.UpdateProductionCountByDirectInput", "click MissileProduceOrderButton orderButton=true",
				"click MissileProduceWarningProceedButton", "show MilitaryWindow/MMBudgetNum", "show " + Design + "DesignScheduledNum",
				// Each missile takes its own production time: one more in 20 s.
				Close, "wait 20", Open, "show " + Card + "MMCountNum", "show " + Card + "MMProductionStatus");
			// 15 units at M$ 5.00 each make the M$ 75.00 total shown in MPInfo.
			Assert.Equal(@"15 units\nOrder", Values(output, "MPOrderButtonLabel")[0]);
			Assert.Equal(@"Cost per missile : M$ 5.00\nCount : 15\nTotal cost : M$ 75.00", Values(output, "MPInfo")[0]);
			// Worked: 40,000 x M$ 5 = M$ 200,000 trips the 10 % warning, and 60,000 x M$ 5 = M$
			// 300,000 trips the 15 % one.
			Assert.Equal(new[] { "This order costs more than 10% of GDP. Proceed?", "This order costs more than 15% of GDP. Proceed?" },
				Values(output, "ProdWarningText"));
			// Budget shows, in order: before the 2-unit order, after it, after 25 waits, and after
			// the confirmed 60,000 order.
			double[] budget = Values(output, "MMBudgetNum").Select(Millions).ToArray();
			// 2 x M$ 5 = M$ 10 is paid at order time; the third argument compares to 2 decimal
			// places.
			Assert.Equal(budget[0] - 10, budget[1], 2);
			// 60,000 x M$ 5 = M$ 300,000 is paid up front, compared to whole millions.
			Assert.Equal(budget[2] - 300000, budget[3], 0);
			Assert.Equal(new[] { "2", "60,000" }, Values(output, "DesignScheduledNum"));
			Assert.Equal("Not producing", Values(output, "MMProductionStatus")[0]);
			// Both ordered missiles arrived within 25 waits: the card count equals the design
			// count from before plus 2.
			Assert.Equal(Millions(Values(output, "DesignCountNum")[0]) + 2, Millions(Values(output, "MMCountNum")[0]));
			Assert.Equal(Millions(Values(output, "MMCountNum")[0]) + 1, Millions(Values(output, "MMCountNum")[1]));
			// One of the 60,000 arrived in 20 waits, leaving 59,999 in production.
			Assert.Equal("Producing : 59999", Values(output, "MMProductionStatus")[1]);
		}

		[Fact]
		public void J19_StoredMissilesAreDisposedOf()
		{
			string output = new Game().Play(Game.NewGame(1), Open, "call GameManager.MilitaryTabButtonClicked 2", "show " + Design + "DesignCountNum",
				"call GameManager.OpenMissileDisposalPanel", "call GameManager.MissileDisposeYesButtonClickd", "show " + Design + "DesignCountNum",
				"call GameManager.ChangeMissileDisposeNum 10", "call GameManager.ChangeMissileDisposeNum -3", "call GameManager.MissileDisposeYesButtonClickd",
				"show " + Design + "DesignCountNum");
			double[] counts = Values(output, "DesignCountNum").Select(Millions).ToArray();
			// The default dispose count removes nothing; +10 then -3 disposes 7.
			Assert.Equal(new[] { counts[0], counts[0], counts[0] - 7 }, counts);
		}

		[Fact]
		public void J20_MissileDefenceIsOrderedCancelledInstalledAndDiscarded()
		{
			string output = new Game().Play(Game.NewGame(1), Open, "call GameManager.MilitaryTabButtonClicked 5", "show MilitaryWindow/MMBudgetNum",
				"call GameManager.MilitaryMDProduceCountButtonClicked 10", "show MDProduceInfo", "call GameManager.MilitaryMDMissileOrder",
				"show MDRightScheduledText", "show MilitaryWindow/MMBudgetNum",
				"call GameManager.MilitaryMDProductionCancelButtonClicked", "call GameManager.MDProductionCancelYesButtonClicked",
				"call GameManager.MilitaryMDProduceCountButtonClicked 5", "show MDRightScheduledText",
				"call GameManager.MilitaryMDProductionArrowButtonClicked 1", "call GameManager.MilitaryMDMissileOrder",
				Close, "wait 25", Open, "call GameManager.MilitaryTabButtonClicked 5", "show MDRightInstalledText", "show MDRightScheduledText",
				"call GameManager.OpenMDDiscardPanel", "call GameManager.MDDiscardArrowUp", "call GameManager.MDDiscardArrowUp", "call GameManager.MilitaryMDDiscardConfirmButtonClicked",
				"show MDRightInstalledText", "call GameManager.MilitaryMDProduceCountButtonClicked 40", "call GameManager.MilitaryMDMissileOrder", "show MDRightScheduledText",
				// Installed, scheduled and ordered over the MD stockpile tech (50 at level 0): the order is refused with a toast.
				"call GameManager.MilitaryMDProduceCountButtonClicked 10", "call GameManager.MilitaryMDMissileOrder", "show WrongLabelUI", "show MDRightScheduledText");
			// 10 MD missiles at M$ 10.00 each make M$ 100.00, the same amount the budget drops
			// below.
			Assert.Equal(@"Cost per MD missile : M$ 10.00\nCount : 10\nTotal cost : M$ 100.00", Values(output, "MDProduceInfo")[0]);
			double[] budget = Values(output, "MMBudgetNum").Select(Millions).ToArray();
			Assert.Equal(budget[0] - 100, budget[1], 2);
			// Scheduled counts: 10 ordered; 0 after the cancel, with count 5 set but not yet
			// ordered; 0 after 25 waits, once installed; 40; and still 40 after the refused order.
			Assert.Equal(new[] { "10", "0", "0", "40", "40" }, Values(output, "MDRightScheduledText"));
			// 6 were installed after 25 waits; two discard steps up leave 4.
			Assert.Equal(new[] { "6", "4" }, Values(output, "MDRightInstalledText"));
			// Worked: 4 installed + 40 scheduled + 10 more = 54, above the 50 limit, so only the
			// toast appears.
			Assert.Equal(new[] { "Research MD Stockpile to install more MD missiles." }, Values(output, "WrongLabelUI"));
		}

		[Fact]
		public void J21_TechLevelsRiseAndSpendTechPoints()
		{
			const string Group = "TechView0/PREF_TechGroup(Clone)/";
			string output = new Game().Play(Game.NewGame(1), Open, "show MilitaryWindow/MMTechPointNum",
				"click TechPointShower", "show MilitaryWindow/TechPointShower", "click TechPointShowerCloser", "show MilitaryWindow/TechPointShower",
				"click ScienceLevelShowerMilitary", "show MilitaryWindow/ScienceLevelShowerMilitary", "wait 6", "show MilitaryWindow/ScienceLevelShowerMilitary",
				"call GameManager.MilitaryTabButtonClicked 3", "show " + Group + "MTechLevelGroup",
				// 2 points buy two levels of the launch system (1 point each): the third up arrow and a second apply do nothing.
				"click MilitaryTechArrowButton isUp=true", "click MilitaryTechArrowButton isUp=true", "click MilitaryTechArrowButton isUp=true",
				"show " + Group + "MTechLevelGroup", "show " + Group + "MTechDetail",
				"click MilitaryTechApplyButton", "click MilitaryTechApplyButton", "click MilitaryTechArrowButton isUp=true",
				"show " + Group + "MTechLevelGroup", "show " + Group + "MTechLevelLabel", "show MilitaryWindow/MMTechPointNum",
				"click MilitaryTechInnerTabButton buttonCode=400", "click MilitaryTechGroup techCode=401", "click MilitaryTechGroup techCode=402", "show TechView3");
			// Two tech points at the start, both spent on two launch-system levels.
			Assert.Equal(new[] { "2", "0" }, Values(output, "MMTechPointNum"));
			// The tech point shower while open, then after its closer is clicked.
			Assert.Equal(new[] { "+1p : 0/1000", "+1p : 0/1000 [hidden]" }, Values(output, "TechPointShowerLabel"));
			string[] science = Values(output, "ScienceLevelShowerMilitaryLabel");
			Assert.Matches(@"^\+1p : \d+/600$", science[0]);
			Assert.EndsWith("[hidden]", science[1]);
			// Level title at the start, with 2 pending levels in colour tags after the up arrows,
			// and after apply.
			Assert.Equal(new[] { "LEVEL 0", "LEVEL 0 + [FF7800FF]2[-]", "LEVEL [FF7800FF]2[-]" }, Values(output, "MTechLevelTitle").Take(3));
			// The detail for the 2 pending levels, shown before apply.
			Assert.Equal("Reduces the missile launch cooldown by [FF7800FF]0.6[-] s.", Values(output, "MTechDetail")[0]);
			Assert.Equal("LEVEL 2", Values(output, "MTechLevelLabel")[0]);
			// Each switch turns off its own tech.
			Assert.Equal(new[] { "Cyber Defence(Inactive)", "Missile Hacking(Inactive)" }, Values(output, "MTechTitle").TakeLast(2));
		}

		[Fact]
		public void J22_TheNuclearProgrammeStartsCompletesAndIsGivenUp()
		{
			const string Tab = "click MilitaryTechInnerTabButton buttonCode=500";
			string output = new Game().Play(Game.NewGame(1), Open, "call GameManager.MilitaryTabButtonClicked 3", Tab,
				"click MilitaryTechNuclearResearchButton", "show WrongLabelUI", Close,
				// At speed x5 the 2 missing tech points come in about 130 days.
				"call GameManager.SettingsRightButtonClicked 3004", "wait 215", Open, "show MilitaryWindow/MMTechPointNum",
				"call GameManager.MilitaryTabButtonClicked 3", Tab, "click MilitaryTechNuclearResearchButton", "click NuclearProgramAskNoButton",
				"click MilitaryTechNuclearResearchButton", "click NuclearProgramAskProceedButton", "show WrongLabelUI",
				"show TechNuclearRemainingTime", "show MilitaryWindow/MMTechPointNum", Close, "wait 135", Open,
				"call GameManager.MilitaryTabButtonClicked 3", Tab, "show TechNuclearRemainingTime", "show TechNuclearProgressPercent",
				// A nuclear warhead now: production opens; given up, it is refused.
				"call GameManager.MilitaryTabButtonClicked 2", "call GameManager.OpenPartSelectionWindow 0",
				"call GameManager.PartChangeAskOKButtonClicked", "click PartSelectionObject1009", "call GameManager.PartSelectButtonClicked",
				"call GameManager.CompletePartSelection", "call GameManager.OpenMissileProductionWindow", "show MPTopTitle", "call GameManager.CloseMissileProductionWindow",
				"call GameManager.MilitaryTabButtonClicked 3", Tab, "click MilitaryTechNuclearDenuclearizationButton", "click MilitaryTechDenuclearizationAskNoButton",
				"click MilitaryTechNuclearDenuclearizationButton", "click MilitaryTechDenuclearizationAskYesButton", "show WrongLabelUI",
				"call GameManager.MilitaryTabButtonClicked 2", "call GameManager.OpenMissileProductionWindow", "show WrongLabelUI");
			Assert.Equal(new[] { "Not enough tech points.", "The nuclear programme has started.", "Your country has given up its nuclear weapons.",
				"Your country has no nuclear technology." }, Values(output, "WrongLabelUI"));
			// Worked: starting the programme takes 4 tech points from the count read just before
			// it.
			int[] points = Values(output, "MMTechPointNum").Select(int.Parse).ToArray();
			Assert.Equal(points[0] - 4, points[1]);
			// 80 days are left right after the start; after 135 more waits the programme shows
			// Completed.
			Assert.Equal(new[] { "80 days left", "Completed" }, Values(output, "TechNuclearRemainingTime"));
			Assert.Equal("100%", Values(output, "TechNuclearProgressPercent").Last());
			// One production title only: the window opens with the nuclear warhead design, and the
			// later open after giving up is refused.
			Assert.Equal(new[] { "New missile 1" }, Values(output, "MPTopTitle"));
		}

		[Fact]
		public void J23_SatellitesAreDisposedOfLaunchedAndOrbit()
		{
			const string Group = "MilitarySatelliteView/PREF_SatelliteGroup(Clone)/";
			// South Korea starts with a satellite (seed 7).
			string output = new Game().Play(Game.NewGame(1), "touch Country1", Open, "call GameManager.MilitaryTabButtonClicked 4", "show " + Group + "MilitarySatelliteName",
				"click ArtificialSatelliteDisposeButton", "click ArtificialSatelliteDisposeNoButton", "show " + Group + "MilitaryNoneSatelliteLabel",
				"click ArtificialSatelliteDisposeButton", "click ArtificialSatelliteDisposeYesButton", "show WrongLabelUI", "show " + Group + "MilitaryNoneSatelliteLabel",
				"click ArtificialSatelliteProductionButton", "click ArtificialSatelliteLaunchAskNoButton", "show " + Group + "MilitaryNoneSatelliteLabel",
				"click ArtificialSatelliteProductionButton", "click ArtificialSatelliteLaunchAskYesButton", "show " + Group + "MilitarySatelliteDetail",
				"show " + Group + "MilitaryNoneSatelliteLabel", Close, "wait 10", Open, "call GameManager.MilitaryTabButtonClicked 4",
				"show " + Group + "MilitarySatelliteName", "show " + Group + "MilitarySatelliteDetail");
			// Name of the satellite our country starts with.
			Assert.Equal("MS-1", Values(output, "MilitarySatelliteName")[0]);
			Assert.Equal("South Korea disposed of a satellite.", Values(output, "WrongLabelUI")[0]);
			// Hidden while a satellite exists; shown after disposing and after declining the
			// launch; hidden again after launching.
			Assert.Equal(new[] { "No satellites [hidden]", "No satellites", "No satellites", "No satellites [hidden]" }, Values(output, "MilitaryNoneSatelliteLabel"));
			string[] detail = Values(output, "MilitarySatelliteDetail");
			// A newly launched satellite starts with 240 lifetime and costs M$ 10 a day.
			Assert.Matches(@"Maintenance per day : \$ 10,000,000 \( M\$ 10 \)\\n\\nLifetime left : 240$", detail[0]);
			// After 10 waits the lifetime is between 230 and 239.
			Assert.Matches(@"Lifetime left : 23\d$", detail[1]);
		}
	}
}
