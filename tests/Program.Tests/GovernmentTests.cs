/*
 * Plays scripted games through Game.Play from a fresh Game.NewGame(1) start and checks the printed
 * label values of the country detail, budget, politics, language, law and overview windows. Each
 * test sends one list of commands, then reads the output with Shown, which collects every printed
 * value of one exact label path in command order, or with Shares, which turns the budget legend
 * lines into rows of seven numbers. Assertions index these arrays by the order of the show
 * commands, so adding or removing a show shifts every later index. Printed values write their line
 * breaks as a literal backslash-n, which keeps each value on one output line for these line-based
 * readers.
 */
using System;
using System.Globalization;
using System.Linq;
using Xunit;

namespace Program.Tests
{
	// J34-J39: country detail, budget, political system, official language, domestic laws, overview.
	public class GovernmentTests
	{
		/// <summary>
		/// Full path of the label printed for each country field. Each show CountryDetailView
		/// prints 20 of them, so the first, second and third country shown start at offsets 0, 20
		/// and 40. The same field of each country sits at the same place inside its block, for
		/// example 8, 10, 13 or 14.
		/// </summary>
		const string Detail = "CountryDetailView/PREF_CountryDetailDetailGroup(Clone)/CountryDetailDetailLabel";

		// The texts a label showed, in the order the `show` commands printed them.
		static string[] Shown(string output, string label) => output.Split('\n')
			.Where(l => l.StartsWith(label + " = ")).Select(l => l.Substring(label.Length + 3).TrimEnd('\r')).ToArray();

		// Each `show CDBudgetGraph`: the seven shares in percent.
		static double[][] Shares(string output) => output.Split('\n').Where(l => l.Contains("/LegendShare = "))
			.Select(l => double.Parse(l.Substring(l.IndexOf(" = ") + 3).Trim().TrimEnd('%'), CultureInfo.InvariantCulture)).Chunk(7).ToArray();

		[Fact]
		public void J34_CountryDetailPausesShowsCountriesAndHidesWhatTheSatelliteCannotSee()
		{
			string output = new Game().Play(Game.NewGame(1),
				"show TopCalendarNum", "call GameManager.RightButtonClicked 0", "wait 6", "show TopCalendarNum",
				"show CDBudgetNum", "show CountryDetailView",
				"click CountryDetailCountryGroup countryCode=2", "show CountryDetailView",
				"click CountryDetailCountryGroup countryCode=90", "show CountryDetailView",
				"call GameManager.CountryDetailTerritoryShowButtonClicked", "call GameManager.CountryDetailColonyShowButtonClicked",
				"show CountryDetailDetailGroupTC0", "show CountryDetailDetailGroupTC1",
				"call GameManager.ShowScienceLevelShowerCountryDetail", "show ScienceLevelShowerCD",
				"call GameManager.CloseScienceLevelShowerCountryDetail", "show ScienceLevelShowerCD",
				"call GameManager.MoveCountryDetailTabEmp CDTabButton2", "call GameManager.CountryDetailTabButtonClicked 2", "show CDBudgetDetailText", "show BudgetDetailBankruptConditon",
				"call GameManager.CloseCountryDetailWindow", "wait 6", "show TopCalendarNum");
			// Calendar values in order: before opening the window, after 6 waits with it open, and
			// after closing it and waiting 6 more. Equal first values and differing last values
			// show the pause and the resume.
			string[] calendar = Shown(output, "TopCalendarNum");
			Assert.Equal(calendar[0], calendar[1]);
			Assert.NotEqual(calendar[1], calendar[2]);
			Assert.StartsWith("M$ ", Shown(output, "CDBudgetNum")[0]);
			string[] detail = Shown(output, Detail);
			// The first block is our own country, shown before any country is clicked.
			Assert.Equal(new[] { "South Korea", "Seoul", "Normal", "-" }, detail.Take(4));
			// countryCode=2 fills the second block.
			Assert.Equal(new[] { "North Korea", "Pyongyang" }, detail.Skip(20).Take(2));
			// Field 8 of North Korea is readable, unlike the same field of the United States in
			// the third block.
			Assert.NotEqual("Unknown", detail[20 + 8]);
			// The mistake: the United States' science level is above ours, so our satellite cannot count its missiles.
			Assert.Equal(new[] { "United States", "Unknown", "Unknown" }, new[] { detail[40], detail[40 + 8], detail[40 + 10] });
			// Read after the territory and colony show calls: both buttons print a dash for our
			// country.
			Assert.Equal("-", Shown(output, "CountryDetailDetailGroupTC0/CountryDetailDetailButtonLabel")[0]);
			Assert.Equal("-", Shown(output, "CountryDetailDetailGroupTC1/CountryDetailDetailButtonLabel")[0]);
			// The first value is printed while the shower is open and the second after the close
			// call; a closed label keeps its text with a [hidden] suffix.
			string[] shower = Shown(output, "ScienceLevelShowerCD/ScienceLevelShowerCDLabel");
			Assert.Matches(@"^\+1p : \d+/600$", shower[0]);
			Assert.EndsWith("[hidden]", shower[1]);
			// Tab 2 of the detail window is the budget detail, opened after the tab highlight is
			// moved to it.
			Assert.StartsWith("Income from taxes", Shown(output, "CDBudgetDetailText")[0]);
			Assert.Contains("M$ -", Shown(output, "BudgetDetailBankruptConditon")[0]);
		}

		[Fact]
		public void J35_BudgetSharesKeepTheirSumAndHeldOrUnselectedCategoriesStay()
		{
			// Holds codes 1, 2, 4, 5 and 6. With science (code 3) held earlier, this leaves
			// military (code 0) as the only unheld share, so raising it has nothing to take from.
			string[] holdAllButMilitary = new[] { 1, 2, 4, 5, 6 }.Select(i => "click CountryDetailBudgetHoldButton budgetCode=" + i).ToArray();
			// Judging by the expected rows, arrow 2 raises the chosen share by 10 points, 3 by 20,
			// 5 lowers it by 1 and 7 by 20. Codes run from 0 military to 6 aid.
			string output = new Game().Play(Game.NewGame(1), new[] {
				"call GameManager.RightButtonClicked 0", "show CDBudgetNum", "wait 7", "call GameManager.RightButtonClicked 0", "show CDBudgetNum",
				"call GameManager.ShareArrowClicked 2",
				"call GameManager.CountryDetailTabButtonClicked 1", "show CDBudgetGraph",
				"click CountryDetailBudgetGroup budgetCode=3", "call GameManager.ShareArrowClicked 2", "show CDBudgetGraph",
				"click CountryDetailBudgetHoldButton budgetCode=3", "call GameManager.ShareArrowClicked 6", "show CDBudgetGraph",
				"click CountryDetailBudgetGroup budgetCode=0" }.Concat(holdAllButMilitary).Concat(new[] {
				"call GameManager.ShareArrowClicked 3", "show CDBudgetGraph",
				"call GameManager.BudgetReleaseAllHolding", "call GameManager.ShareArrowClicked 7", "show CDBudgetGraph",
				"click CountryDetailBudgetGroup budgetCode=6", "call GameManager.ShareArrowClicked 3", "show CDBudgetGraph",
				"click CountryDetailBudgetGroup budgetCode=0", "call GameManager.ShareArrowClicked 5", "show CDBudgetGraph",
				"call GameManager.BudgetTaxUpButtonClicked 0.01", "show CDBudgetTaxRateLabel" })
				.Concat(Enumerable.Repeat("call GameManager.BudgetTaxDownButtonClicked 0.01", 20)).Append("show CDBudgetTaxRateLabel").ToArray());
			// The detail window pauses the game: the daily tick pays nothing meanwhile.
			string[] budget = Shown(output, "CDBudgetNum");
			// budget[0] is read right after opening, budget[1] after 7 waits.
			Assert.Equal(budget[0], budget[1]);
			double[][] shares = Shares(output);
			// Seven show CDBudgetGraph commands give seven rows; Shares relies on each show
			// printing exactly seven legend lines.
			Assert.Equal(7, shares.Length);
			foreach (double[] s in shares)
			{
				// Shares are printed with two decimals, so the sum can miss 100 by rounding: 21.33
				// + 13.33 + 13.33 + 30 + 3.33 + 18.33 + 0.33 = 99.98.
				Assert.InRange(s.Sum(), 99.95, 100.05);
				Assert.All(s, v => Assert.True(v >= 0));
			}
			// No category chosen yet: the arrow did nothing. Science +10 %: the six others give 10/6 % each.
			Assert.Equal(new[] { 23.0, 15, 15, 20, 5, 20, 2 }, shares[0]);
			// Worked: military 23 - 10/6 = 21.33, each 15 - 1.67 = 13.33, aid 2 - 1.67 = 0.33,
			// science 20 + 10 = 30.
			Assert.Equal(new[] { 21.33, 13.33, 13.33, 30, 3.33, 18.33, 0.33 }, shares[1]);
			// Science held; then six categories held: the arrows change nothing.
			Assert.Equal(shares[1], shares[2]);
			Assert.Equal(shares[1], shares[3]);
			// Released: military -20 %, the others +20/6 % each; aid +20 % takes more from the larger shares than 0.
			Assert.Equal(new[] { 1.33, 16.67, 16.67, 33.33, 6.67, 21.67, 3.67 }, shares[4]);
			// Worked: military gives all of its 1.33, and the remaining 18.67 is split over the
			// five others at 3.73 each: 16.67 - 3.73 = 12.93, 33.33 - 3.73 = 29.6, 21.67 - 3.73 =
			// 17.93, aid 3.67 + 20 = 23.67.
			Assert.Equal(new[] { 0, 12.93, 12.93, 29.6, 2.93, 17.93, 23.67 }, shares[5]);
			// Military at 0 % and -1 %: nothing to give away.
			Assert.Equal(shares[5], shares[6]);
			string[] tax = Shown(output, "CDBudgetTaxRateLabel");
			// One 0.01 step up from the starting rate shows 18 %.
			Assert.Equal("Tax rate 18%", tax[0]);
			// Twenty 0.01 steps down from 18 % would reach -2 %. The pattern accepts only 0 or 1
			// %, so the rate is expected to stop at a floor.
			Assert.Matches("^Tax rate [01]%$", tax[1]);
		}

		[Fact]
		public void RaisingAShareCutsTheUnheldOnesToZeroAtMost()
		{
			// Military +20 %, science and welfare held: anti-corruption (5 %) and aid (2 %) give what they have, education and environment the rest.
			string output = new Game().Play(Game.NewGame(1), "call GameManager.RightButtonClicked 0", "call GameManager.CountryDetailTabButtonClicked 1",
				"click CountryDetailBudgetGroup budgetCode=0", "click CountryDetailBudgetHoldButton budgetCode=3", "click CountryDetailBudgetHoldButton budgetCode=5",
				"call GameManager.ShareArrowClicked 3", "show CDBudgetGraph");
			// Worked: splitting 20 evenly over the four unheld shares would take 5 from each and
			// push aid to -3. Instead anti-corruption and aid give their 7 in total, and the other
			// 13 comes from codes 1 and 2 at 6.5 each: 15 - 6.5 = 8.5.
			Assert.Equal(new[] { 43.0, 8.5, 8.5, 20, 0, 20, 0 }, Shares(output)[0]);
		}

		[Fact]
		public void WithNoScienceBudgetTheDailyPointStillCounts()
		{
			string output = new Game().Play(Game.NewGame(1), "call GameManager.RightButtonClicked 0", "call GameManager.CountryDetailTabButtonClicked 1",
				"click CountryDetailBudgetGroup budgetCode=3", "call GameManager.ShareArrowClicked 7", "call GameManager.CloseCountryDetailWindow", "wait 8",
				"call GameManager.RightButtonClicked 0", "call GameManager.ShowScienceLevelShowerCountryDetail", "show ScienceLevelShowerCD");
			// Science was cut by 20 points to 0 before the 8 waits, yet the shower still reads +1p
			// with progress counted out of 600.
			Assert.Matches(@"^\+1p : \d+/600$", Shown(output, "ScienceLevelShowerCD/ScienceLevelShowerCDLabel")[0]);
		}

		[Fact]
		public void J36_AdoptingAPoliticalSystemAsksThenChangesItWithNews()
		{
			string output = new Game().Play(Game.NewGame(1),
				"call GameManager.RightButtonClicked 2", "show PolMineTitle",
				"click ScienceLevelShowerPolitics", "show ScienceLevelShowerPol", "click ScienceLevelShowerClosePolitics", "show ScienceLevelShowerPol",
				"click PoliticsTabButton buttonCode=0", "click PoliticalSystemAdoptButton psCode=3", "show UniversalPopupWindow",
				"click PoliticalSystemAdoptButton psCode=0", "show UniversalPopupWindow", "call UniversalPopupWindow.YesClicked",
				"show UniversalPopupWindow", "show PolMineTitle", "show PSystemView",
				"click PoliticalSystemAdoptButton psCode=5", "call UniversalPopupWindow.NoClicked",
				"click PoliticalSystemAdoptButton psCode=2", "call UniversalPopupWindow.YesClicked", "show PolMineTitle",
				"click PoliticsWindowCloseButton", "call GameManager.OpenOverviewWindow", "click OverviewTabButton buttonCode=1", "show OVDomesticNewsText");
			// No forgets the asked system: the next Yes adopts the one asked then.
			Assert.Equal(new[] { "Our political system : Presidential Republic", "Our political system : Liberal Democracy", "Our political system : Constitutional Monarchy" },
				Shown(output, "PolMineTitle"));
			// Shower text while it is open, then after the close click.
			string[] shower = Shown(output, "ScienceLevelShowerPol/ScienceLevelShowerPolLabel");
			Assert.Matches(@"^\+1p : \d+/600$", shower[0]);
			Assert.EndsWith("[hidden]", shower[1]);
			// The mistake: adopting the system we have asks nothing; another one asks, and Yes closes the popup.
			Assert.Equal(new[] { " [hidden]", "", " [hidden]" }, Shown(output, "UniversalPopupWindow/UPopText"));
			// Nine groups from the one show PSystemView, taken after Liberal Democracy was
			// adopted; only the first reads Adopted.
			string[] buttons = Shown(output, "PSystemView/PREF_PoliticalSystemGroup(Clone)/PSystemAdoptButton/PSystemAdoptButtonLabel");
			Assert.Equal(Enumerable.Repeat("Adopt", 8).Prepend("Adopted"), buttons);
			// Domestic news runs newest first after a Latest prefix, with entries separated by a
			// literal backslash-n.
			Assert.StartsWith("Latest : Political system changed : Constitutional Monarchy\\nPolitical system changed : Liberal Democracy", Shown(output, "OVDomesticNewsText")[0]);
			// The oldest news is listed too.
			Assert.EndsWith("The game has started. Lead your country well.\\n", Shown(output, "OVDomesticNewsText")[0]);
		}

		[Fact]
		public void J37_OfficialLanguageListsItsSpeakersAndChanges()
		{
			string output = new Game().Play(Game.NewGame(1),
				"call GameManager.RightButtonClicked 2", "click PoliticsGoLangButton", "show LangMineTitle",
				"click LangSelectionConfirmButton", "show WrongLabelUI", "show LangMineTitle",
				"click LangGroup langCode=3", "show LangUseCountryTop", "show LangUseView",
				"click LangSelectionConfirmButton", "show WrongLabelUI", "show LangMineTitle",
				"click PoliticsWindowCloseButton", "call GameManager.RightButtonClicked 0", "show CountryDetailView");
			// The mistake: confirming with nothing chosen keeps the default language 0, our Korean.
			string[] mine = Shown(output, "LangMineTitle");
			// Titles after opening, after the empty confirm, and after choosing langCode=3 and
			// confirming.
			Assert.Equal(new[] { "Our official language : Korean", "Our official language : Korean", "Our official language : Russian" }, mine);
			string[] toast = Shown(output, "WrongLabelUI");
			Assert.Contains("Korean", toast[0]);
			Assert.Contains("Russian", toast[1]);
			// langCode=3 is Russian, spoken by two countries, one of them Russia.
			Assert.Equal("Countries speaking it(2)", Shown(output, "LangUseCountryTop")[0]);
			Assert.Contains("Russia", Shown(output, "LangUseView/PREF_LangUseGroup(Clone)/LangUseCountryName"));
			// Field 13 of our country's block shows the official language after the change.
			Assert.Equal("Russian", Shown(output, Detail)[13]);
		}

		[Fact]
		public void J38_DomesticLawToggleChangesTotalsAndTheDailyGrowth()
		{
			string output = new Game().Play(Game.NewGame(1),
				"call GameManager.RightButtonClicked 0", "show CountryDetailView", "call GameManager.CloseCountryDetailWindow",
				"call GameManager.RightButtonClicked 2", "click PoliticsTabButton buttonCode=2", "show LawTotalPointTax",
				"click DomesticLawChangeButton", "show LawTotalPointTax", "show DomesticLawView/PREF_LawGroup(Clone)/LawLegalSign",
				"click DomesticLawChangeButton", "show LawTotalPointTax",
				"click DomesticLawChangeButton", "click PoliticsWindowCloseButton", "wait 5",
				"call GameManager.RightButtonClicked 0", "show CountryDetailView");
			// Law 0 (tax +1 legal, -1 illegal); toggling it twice (the mistake) puts the total back.
			Assert.Equal(new[] { "Tax rate : +7", "Tax rate : +5", "Tax rate : +7" }, Shown(output, "LawTotalPointTax"));
			// Read after the first toggle: law 0 is illegal, matching the drop from +7 to +5.
			Assert.Equal("Illegal", Shown(output, "LawLegalSign/LawLegalSignLabel")[0]);
			// The daily tick: growth = tax points x 0.02 % (+ the same treaty and system terms): 2 points less, 0.04 % less.
			string[] detail = Shown(output, Detail);
			// Field 14 of the first block is read before any law change. The third toggle leaves
			// law 0 illegal (tax +5) before the 5 waits and the second block. TrimEnd strips the
			// trailing space and percent sign before parsing.
			double before = double.Parse(detail[14].TrimEnd(' ', '%'), CultureInfo.InvariantCulture);
			double after = double.Parse(detail[20 + 14].TrimEnd(' ', '%'), CultureInfo.InvariantCulture);
			// Worked: 2 points x 0.02 = 0.04 %. Rounding to two places absorbs the binary error of
			// subtracting two parsed decimals.
			Assert.Equal(0.04, Math.Round(before - after, 2));
		}

		[Fact]
		public void J39_OverviewShowsNewsSummaryNobelAndRankingsWhileTheGamePauses()
		{
			// Seven click-and-show pairs, one per ranking button code 0 to 6, so mine[i] is our
			// value under button i.
			string[] rankings = Enumerable.Range(0, 7).SelectMany(i => new[] { "click OverviewRankingTopButton buttonCode=" + i, "show OVRankingMyValue" }).ToArray();
			string output = new Game().Play(Game.NewGame(1), new[] {
				"call GameManager.OpenOverviewWindow", "show TopCalendarNum", "show OVWorldNewsText",
				"click OverviewTabButton buttonCode=1", "show OVDomesticNewsText",
				"click OverviewTabButton buttonCode=2", "show OVWorldSummaryText",
				"click OverviewTabButton buttonCode=3", "show OVNobelPrizeText",
				"click OverviewTabButton buttonCode=4", "show OVRankingMyRank", "show OVRankingMyCountryName", "show OVRankingView" }
				.Concat(rankings).Concat(new[] {
				"click OverviewDamageShowButton", "click OverviewDamageShowButton", "wait 6", "show TopCalendarNum",
				"click OverviewWindowCloseButton", "wait 6", "show TopCalendarNum" }).ToArray());
			Assert.StartsWith("Latest : ", Shown(output, "OVWorldNewsText")[0]);
			Assert.StartsWith("Latest : The game has started", Shown(output, "OVDomesticNewsText")[0]);
			// The world summary counts 123 countries at the start.
			Assert.Contains("Countries : 123", Shown(output, "OVWorldSummaryText")[0]);
			// Our Nobel line carries a colour tag after the country name and a count of 0.
			Assert.Contains("South Korea[-][A79472FF] - 0", Shown(output, "OVNobelPrizeText")[0]);
			Assert.Equal("South Korea", Shown(output, "OVRankingMyCountryName")[0]);
			Assert.Equal("1.", Shown(output, "OVRankingView/PREF_RankingGroup(Clone)/Rank")[0]);
			string[] mine = Shown(output, "OVRankingMyValue");
			// One value per ranking button, seven in total.
			Assert.Equal(7, mine.Length);
			Assert.StartsWith("$ 1,6", mine[0]);
			Assert.StartsWith("51,6", mine[2]);
			Assert.Equal("2", mine[6]);
			// Calendar before the waits, after 6 waits with the overview open, and after closing
			// it and waiting 6 more.
			string[] calendar = Shown(output, "TopCalendarNum");
			Assert.Equal(calendar[0], calendar[1]);
			Assert.NotEqual(calendar[1], calendar[2]);
		}
	}
}
