using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Program.Tests
{
	// Diplomacy (J24-J31), occupation and independence (J32, J33), played from a new game as South Korea (seed 7).
	public class DiplomacyTests
	{
		const string Open = "call GameManager.RightButtonClicked 3", Close = "call GameManager.CloseDiplomaticWindow";
		const string Offer = "click NegotiationSuggestionAddingObject offer.offerCode=";
		// The military budget as the military window shows it.
		static readonly string[] Budget = { "call GameManager.RightButtonClicked 1", "show MMBudgetNum", "click MilitaryWindowCloseButton" };

		// The texts shown for the labels of that name, in order ("[hidden]" kept).
		static string[] Values(string output, string label) =>
			Regex.Matches(output.Replace("\r", ""), @"(?:^|/)" + label + @" = (.*)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();

		// "select N": the country chosen in the search window, then "go to location" (a touch on the globe is ignored while a report notice is up).
		static string[] Cmds(params string[] c) => c.SelectMany(x => x.StartsWith("select ")
			? new[] { "call GameManager.OpenSearchWindow", "click SearchCountryGroup countryCode=" + x.Substring(7), "click SearchTopButton buttonCode=2" } : new[] { x }).ToArray();

		static double Millions(string text) => double.Parse(Regex.Match(text, @"-?[\d,]+\.?\d*").Value.Replace(",", ""), CultureInfo.InvariantCulture);

		[Fact]
		public void J24_DiplomaticWindowPausesShowsFriendshipAndHelp()
		{
			string output = new Game().Play(Game.NewGame(1), "show TopCalendarNum", Open, "wait 6", "show TopCalendarNum",
				"call GameManager.DiplomaticTabButtonClicked 1", "show DiFriendshipView1",
				"click DiplomaticFriendshipGroup countryCode=3 right=false", "show DiFBack2", "show DiFriendshipTitle2",
				// The mistake: a row of the right list only shows numbers; pressing it changes nothing.
				"click DiplomaticFriendshipGroup countryCode=5 right=true", "show DiFBack2",
				"call GameManager.DiplomaticTabButtonClicked 2", "click IntelligenceAchievementHelpButton", "show DiHelpText",
				"click IntelligencHelpOkayButton", "show DiHelpText", "click IntelligenceTargetCountryHelpButton", "show DiHelpText",
				Close, "show TreatyStatus", "wait 6", "show TopCalendarNum");
			string[] calendar = Values(output, "TopCalendarNum");
			Assert.Equal(calendar[0], calendar[1]);
			Assert.NotEqual(calendar[1], calendar[2]);
			string[] names = Values(output, "DiFriendshipName"), numbers = Values(output, "DiFriendshipNum");
			Assert.Equal(new[] { "China", "South Korea", "North Korea", "Japan" }, names.Take(4));
			Assert.Equal("Friendship toward : Japan", Values(output, "DiFriendshipTitle2").Last());
			Assert.Equal("-", numbers[1]);
			// The right list: friendship of Japan with each country, "-" for Japan itself; unchanged by the right-list press.
			Assert.Equal("-", numbers[123 + 3]);
			Assert.Equal(numbers.Skip(123).Take(123), numbers.Skip(246).Take(123));
			Assert.Equal(new[] { "Each completed mission raises the spy's success rate.", "Each completed mission raises the spy's success rate. [hidden]",
				"Select the target countries of the mission." }, Values(output, "DiHelpText"));
			Assert.EndsWith("[hidden]", Values(output, "TreatyStatus").Last());
		}

		[Fact]
		public void J25_TreatiesJoinLeaveAndPropose()
		{
			// Seed 7: the first military alliance has India (14), Moldova, Ethiopia and Somalia, hosted by another member.
			string output = new Game().Play(Game.NewGame(1), Cmds(Open, "click TreatyCategoryButton treatyCode=3", "show TreatyStatus", "show TreatyReqFriendship",
				"call GameManager.TreatyJoinConcludedGroup", "show TreatyConName", "click TreatyConcludedGroup groupIndex=0", "show TreatyJoinedCountryTitle",
				"call GameManager.TreatyJoinSelectedGroup", "show WrongLabelUI", "show TreatyStatus", "show TreatyExitSubTitleBack2", "show TreatyCateButton3", Close,
				// Negotiation inside the alliance: not with an ally, and with others only through the alliance's host.
				"select 14", "call GameManager.RightButtonClicked 6", "show WrongLabelUI", "select 3", "call GameManager.RightButtonClicked 6", "show WrongLabel",
				Open, "call GameManager.DiplomaticTabButtonClicked 1", "show DiFriendshipView1", "call GameManager.DiplomaticTabButtonClicked 0",
				"click TreatyCategoryButton treatyCode=3", "call GameManager.TreatyExitButtonClicked", "show TreatyExitAskText",
				// The mistake: "no" keeps the treaty.
				"call GameManager.TreatyExitNo", "show TreatyExitAskText", "show TreatyStatus",
				"call GameManager.TreatyExitButtonClicked", "call GameManager.TreatyExitYes", "show WrongLabelUI", "show TreatyStatus",
				"call GameManager.DiplomaticTabButtonClicked 1", "show DiFriendshipView1", "call GameManager.DiplomaticTabButtonClicked 0",
				"click TreatyCategoryButton treatyCode=0", "call GameManager.TreatyCreateNewTreaty", "click TreatySuggestGroup", "call GameManager.TreatySuggestButtonClicked",
				"show TreatyStatus", "show TreatyExitSubTitleBack2", "click TreatyCategoryButton treatyCode=4", "show TreatyStatus", "show TreatyName",
				Close, "wait 1", "show BottomWorldNews"));
			Assert.Equal(new[] { "Not joined", "Joined", "Joined", "Not joined", "Joined" }, Values(output, "TreatyStatus").Where(s => !s.EndsWith("[hidden]")).Take(5));
			// Colonial treaties are made by negotiation: not joined, under their own name.
			Assert.Equal("Not joined", Values(output, "TreatyStatus").Last());
			Assert.Equal("Colonial", Values(output, "TreatyName").Last());
			Assert.Equal("Friendship of 30 or more with the members", Values(output, "TreatyReqFriendship")[0]);
			Assert.Equal("Military Alliance Treaty 1", Values(output, "TreatyConName")[0]);
			Assert.Equal("Member countries(4)", Values(output, "TreatyJoinedCountryTitle")[0]);
			Assert.Equal(new[] { "Member countries(5)", "Member countries(2)" }, Values(output, "TreatyExitSubTitleBack2").Where(s => !s.EndsWith("[hidden]")));
			Assert.Equal("(Joined)", Values(output, "TreatyCateStatus")[0]);
			Assert.Equal(new[] { "You joined the Military Alliance Treaty.", "You cannot negotiate with an ally.", "You left the Military Alliance Treaty." },
				Values(output, "WrongLabelUI").Select(s => s.Replace(" [hidden]", "")).Distinct());
			Assert.Equal("Only the host country of your alliance can negotiate.", Values(output, "WrongLabel")[0]);
			Assert.Equal(new[] { "Leave this treaty?", "Leave this treaty? [hidden]" }, Values(output, "TreatyExitAskText"));
			// Leaving costs 8 friendship each way with every member.
			string[] numbers = Values(output, "DiFriendshipNum");
			Assert.Equal(int.Parse(numbers[14]) - 16, int.Parse(numbers[123 + 14]));
			Assert.Equal("South Korea left the Military Alliance Treaty.", Values(output, "BottomWorldNews")[0]);
		}

		[Fact]
		public void J26_SpyIsHiredAndItsMissionResolvesAfterFourteenDays()
		{
			string output = new Game().Play(Game.NewGame(1), Budget.Concat(new[] { Open, "call GameManager.DiplomaticTabButtonClicked 2", "show DiSpyProfileLabel",
				"call GameManager.OpenHireSpyAskPanel", "show HireSpyAskText", "call GameManager.HireNewSpy", "show HireSpyAskText", "show DiSpyProfileLabel", Close })
				.Concat(Budget).Concat(new[] { "call GameManager.RightButtonClicked 8", "call GameManager.SpyMissionButtonClicked 1", "click DiplomaticSpyTargetGroup countryCode=5",
				// The mistake: the friendship mission needs two countries; with one, "implement" does nothing.
				"call GameManager.SpySuggestionImplementButtonClicked", "show DiSpyProfileLabel",
				"click DiplomaticSpyTargetGroup countryCode=7", "show DiSpyTargetTitle", "call GameManager.SpyAdditionalSupportClicked true", "show DiSpySuccessRateNum",
				"call GameManager.SpySuggestionImplementButtonClicked", "show DiSpyProfileLabel", Close, "wait 70",
				"call GameManager.RightButtonClicked 8", "show DiSpyProfileLabel", "show DiSpyAchievementDetail", Close,
				"call GameManager.OpenOverviewWindow", "call GameManager.OverviewTabButtonClicked 1", "show OVDomesticNewsText" }).ToArray());
			string[] profile = Values(output, "DiSpyProfileLabel");
			Assert.StartsWith(@"Name : -\n\nMission : -", profile[0]);
			Assert.Equal("Hire a spy for $ 10M?", Values(output, "HireSpyAskText")[0]);
			Assert.EndsWith("[hidden]", Values(output, "HireSpyAskText")[1]);
			string name = Regex.Match(profile[1], @"^Name : (\w+)\\n\\nMission : None").Groups[1].Value;
			Assert.NotEmpty(name);
			string[] budget = Values(output, "MMBudgetNum");
			Assert.Equal(Millions(budget[0]) - 10, Millions(budget[1]), 2);
			Assert.Contains(@"Mission : None", profile[2]);
			Assert.Equal("Target countries(2)", Values(output, "DiSpyTargetTitle").Last());
			Assert.Equal("50% + 10% = 60%", Values(output, "DiSpySuccessRateNum").Last());
			Assert.Matches(@"Mission : Friendship\\n.*Progress : 0%$", profile[3]);
			// After 14 days the mission is resolved: at 50 % it succeeds (the spy stays, one mission more) or the spy is caught and lost.
			string news = Values(output, "OVDomesticNewsText")[0];
			if (news.Contains("Our spy mission in Taiwan failed."))
				Assert.StartsWith(@"Name : -", profile[4]);
			else
			{
				Assert.Contains("Friendship between Taiwan and Thailand has fallen.", news);
				Assert.StartsWith(@"Name : " + name + @"\n\nMission : None", profile[4]);
				Assert.StartsWith(@"Missions completed : 1", Values(output, "DiSpyAchievementDetail").Last());
			}
		}

		// South Korea starts with a satellite: a report comes at 1.35 % every 6 s while it lasts. At speed x5, "wait 400" is 2000 s of game time.
		// With seed 4 one comes before the satellite's lifetime ends.
		static readonly string[] UntilReport = { "call GameManager.SettingsRightButtonClicked 3004", "wait 400", "show IntelligenceNoticePanel" };

		[Fact]
		public void J27_SatelliteReportComesBackLaterThenOpensItsDetail()
		{
			string output = new Game { Seed = "4" }.Play(Game.NewGame(1), UntilReport.Concat(new[] {
				// "Later": the report leaves and comes back after 14 days (unless a newer report shows first).
				"click IntelligenceNoticeButton buttonCode=2", "show IntelligenceNoticePanel", "wait 12", "show IntelligenceNoticePanel",
				"click IntelligenceNoticeButton buttonCode=0", "show IntelligenceCheckDetailPanel",
				"click IntelligenceDetailCheckDoneButton", "show IntelligenceCheckDetailPanel" }).ToArray());
			string[] notice = Values(output, "IntelligenceNoticeText");
			Assert.Matches(@"^Our spy has obtained new intelligence\. It can be sold for M\$ 1[05]0\.$", notice[0]);
			Assert.EndsWith("[hidden]", notice[1]);
			Assert.DoesNotContain("[hidden]", notice[2]);
			string[] detail = Values(output, "IntelligenceCheckDetailText");
			Assert.Matches(@"^.+ has weak missile defences\. It is a good moment to attack\.$", detail[0]);
			Assert.EndsWith("[hidden]", detail[1]);
		}

		[Fact]
		public void J27_SatelliteReportIsSoldForAHundredMillion()
		{
			string output = new Game { Seed = "4" }.Play(Game.NewGame(1), UntilReport.Concat(Budget).Concat(new[] { "click IntelligenceNoticeButton buttonCode=1",
				"show IntelligenceNoticePanel" }).Concat(Budget).Concat(new[] { "wait 1", "call GameManager.OpenOverviewWindow", "show OVWorldNewsText" }).ToArray());
			string[] budget = Values(output, "MMBudgetNum");
			Assert.InRange(Millions(budget[1]) - Millions(budget[0]), 90, 110);
			Assert.EndsWith("[hidden]", Values(output, "IntelligenceNoticeText")[1]);
			Assert.Matches(@"Intelligence sold for M\$ 1[05]0\.", Values(output, "OVWorldNewsText")[0]);
		}

		[Fact]
		public void J28_ForeignAidIsGivenWeightedAndCancelled()
		{
			string output = new Game().Play(Game.NewGame(1), Open, "call GameManager.DiplomaticTabButtonClicked 3",
				// The mistakes: "assist" with no country chosen, and a country already assisted, do nothing.
				"call GameManager.AssistSelectedCountry", "show DiAssistanceRightView",
				"click DiAssistanceLeftGroup countryCode=5", "call GameManager.AssistSelectedCountry", "call GameManager.AssistSelectedCountry",
				"click DiAssistanceLeftGroup countryCode=7", "call GameManager.AssistSelectedCountry", "show DiAssistanceRightView",
				"call DiAssistanceRightGroup.HighClicked", "show DiAssistanceRightView", "call DiAssistanceRightGroup.CancelClicked", "show DiAssistanceRightView");
			string[] names = Values(output, "DiAssistanceRightName"), shares = Values(output, "DiAssistanceRightCoefficient");
			Assert.Equal(new[] { "Taiwan", "Thailand", "Taiwan", "Thailand", "Thailand" }, names.Where(s => !s.EndsWith("[hidden]")));
			double[] c = shares.Where(s => !s.EndsWith("[hidden]")).Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
			// Medium and medium share the aid 2:2; high against medium 3:2; alone, Thailand takes it all.
			Assert.True(c[2] > c[0] && c[3] < c[1] && c[4] > c[1]);
			Assert.Equal(c[1] * 2, c[4], 1);
		}

		[Fact]
		public void AidMakesTheReceiverFriendlier()
		{
			// All aid (2 % + 40 % of the budget) goes to Somalia, the smallest economy, for about ten days.
			string[] friendship = { "call GameManager.DiplomaticTabButtonClicked 1", "click DiplomaticFriendshipGroup countryCode=1 right=false", "show DiFriendshipView2" };
			string output = new Game().Play(Game.NewGame(1), new[] { Open }.Concat(friendship).Concat(new[] {
				"call GameManager.DiplomaticTabButtonClicked 3", "click DiAssistanceLeftGroup countryCode=112", "call GameManager.AssistSelectedCountry", Close,
				"call GameManager.RightButtonClicked 0", "call GameManager.CountryDetailTabButtonClicked 1", "click CountryDetailBudgetGroup budgetCode=6",
				"call GameManager.ShareArrowClicked 3", "call GameManager.ShareArrowClicked 3", "call GameManager.CloseCountryDetailWindow", "wait 40", Open })
				.Concat(friendship).ToArray());
			int[] somalia = Regex.Matches(output, @"DiFriendshipName = Somalia\r?\n.*DiFriendshipNum = (\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
			Assert.True(somalia[1] > somalia[0] + 2, string.Join(" ", somalia));
		}

		[Fact]
		public void J29_InvestmentGoesLongAndShortAndMovesTheBudget()
		{
			string output = new Game().Play(Game.NewGame(1), Budget.Concat(new[] { Open, "call GameManager.DiplomaticTabButtonClicked 4",
				"click DiplomaticInvestmentCountryGroup countryCode=3", "show DiInvestmentIndexTitle",
				// The mistake: with amount 0 the ask panel does not open.
				"call GameManager.InvestmentLongButtonClicked", "show InvestBuyAskText",
				"type DiInvestmentContractCountInput 50", "call GameManager.UpdateInvestmentAmount", "call GameManager.InvestmentLongButtonClicked", "show InvestBuyAskText",
				"call GameManager.InvestmentProccedLong", "show InvestBuyAskText", "show DiInvestmentBalanceLabel", "show WrongLabelUI",
				"type DiInvestmentContractCountInput 20", "call GameManager.UpdateInvestmentAmount", "call GameManager.InvestmentShortButtonClicked", "show InvestSellAskText",
				"call GameManager.InvestmentProceedShort", "show DiInvestmentBalanceLabel", Close }).Concat(Budget).Concat(new[] {
				// A short on the Kospi from nothing, covered 20 s later: it pays back what its profit shows.
				Open, "call GameManager.DiplomaticTabButtonClicked 4", "click DiplomaticInvestmentCountryGroup countryCode=1", "call GameManager.UpdateInvestmentAmount",
				"call GameManager.InvestmentProceedShort", Close, "wait 20", Open, "call GameManager.DiplomaticTabButtonClicked 4",
				"click DiplomaticInvestmentCountryGroup countryCode=1", "show DiInvestmentProfitLabel", "call GameManager.InvestmentProccedLong", "show WrongLabelUI" }).ToArray());
			Assert.Equal("Nikkei 225", Values(output, "DiInvestmentIndexTitle")[0]);
			string[] ask = Values(output, "InvestBuyAskText");
			Assert.EndsWith("[hidden]", ask[0]);
			Assert.Matches(@"^Buy \(long\) M\$ 50 at index [\d,.]+\?$", ask[1]);
			Assert.EndsWith("[hidden]", ask[2]);
			Assert.Matches(@"^Sell \(short\) M\$ 20 at index", Values(output, "InvestSellAskText")[0]);
			Assert.Equal(new[] { "50", "30" }, Values(output, "DiInvestmentBalanceLabel"));
			Assert.Equal("Trade done: M$ 50.00.", Values(output, "WrongLabelUI")[0]);
			string[] budget = Values(output, "MMBudgetNum");
			Assert.Equal(Millions(budget[0]) - 30, Millions(budget[1]), 2);
			string profit = Values(output, "DiInvestmentProfitLabel").Last();
			Assert.Matches(@"^-?\d+\.\d\dM \(", profit);
			Assert.Equal("Position closed. M$ " + profit.Substring(0, profit.IndexOf('M')) + " returned to the military budget.", Values(output, "WrongLabelUI").Last());
		}

		[Fact]
		public void J30_NegotiationTradesReparationsForOurSatellite()
		{
			string output = new Game().Play(Game.NewGame(1), Cmds(new[] {
				// The mistake: not with our own country.
				"select 1", "call GameManager.RightButtonClicked 6", "show WrongLabelUI", "select 3", "call GameManager.RightButtonClicked 6", "show NegSugTabOpponentName",
				// Japan pays reparations: a rate of 0 % is not taken, 10 % is.
				Offer + "1", "click NegotiationReparationRateButton myRate=-0.1", "click NegotiationReparationDoneButton", "show NegReparationRateLabel",
				"click NegotiationReparationRateButton myRate=0.1", "click NegotiationReparationDoneButton", "show NegReparationRateLabel", "show NegSugAddedOpponentOfferView",
				"click NegotiationResetButton", "show NegSugAddedOpponentOfferView", Offer + "1", "click NegotiationReparationDoneButton",
				// We pay as much and hand over our satellite (removed once with its X).
				"click NegotiationSuggestionCentralTabButton isOpponents=false", Offer + "4",
				"click NegSugAddedPlayerOfferView/PREF_NegotiationSuggestAddedOfferObject(Clone)/NegSugXButton", "show NegSucSuccessRateLabel",
				Offer + "1", "click NegotiationReparationDoneButton", Offer + "4", "show NegSugAddedPlayerOfferView", "show NegSucSuccessRateLabel",
				"click NegotiationSuggestButton", "show NegSugTabOpponentName", "wait 1", "call GameManager.OpenOverviewWindow", "show OVWorldNewsText",
				"call GameManager.CloseOverviewWindow", "select 3", "call GameManager.RightButtonClicked 6",
				"show NegSugSelectableViewOpponent", "show NegSugSelectableViewPlayer", "click NegotiationSuggestionWindowCloseButton", "show NegSugTabOpponentName",
				// Reparations go up in steps of 10 % to 100 % at most.
				"select 3", "call GameManager.RightButtonClicked 6", Offer + "1" }.Concat(Enumerable.Repeat("click NegotiationReparationRateButton myRate=0.1", 11))
				.Append("show NegReparationRateLabel").ToArray()));
			Assert.Equal("You cannot negotiate with this country.", Values(output, "WrongLabelUI")[0]);
			Assert.Equal("Japan", Values(output, "NegSugTabOpponentName")[0]);
			Assert.Equal(new[] { "Reparations: 0.0% of GDP for 360 days", "Reparations: 10.0% of GDP for 360 days [hidden]", "Reparations: 100.0% of GDP for 360 days" },
				Values(output, "NegReparationRateLabel"));
			string[] added = Values(output, "NegAddedOfferName");
			Assert.Equal("War Reparations(10.0%)", added[0]);
			Assert.Equal(new[] { "South Korea hands over its satellites", "War Reparations(10%)" }, added.Skip(1).OrderBy(s => s));
			Assert.Equal(new[] { "0.0%", "90.0%" }, Values(output, "NegSucSuccessRateLabel").Select(s => s.Replace(" [hidden]", "")));
			Assert.EndsWith("[hidden]", Values(output, "NegSugTabOpponentName")[1]);
			Assert.EndsWith("[hidden]", Values(output, "NegSugTabOpponentName").Last());
			// At 90 % Japan accepts (seed 7): our satellite is now Japan's to offer, and we have none left.
			string news = Values(output, "OVWorldNewsText")[0];
			string[] offers = Values(output, "NegSugAddObjectLabel").Where(s => !s.EndsWith("[hidden]")).ToArray();
			if (news.Contains("Japan rejected the offer of South Korea."))
				Assert.Contains("Satellite Handover(South Korea) [hidden]", Values(output, "NegSugAddObjectLabel"));
			else
			{
				Assert.Contains("Japan and South Korea reached an agreement.", news);
				Assert.Contains("South Korea handed its satellites over to Japan.", news);
				Assert.Equal(new[] { "War Reparations", "Satellite Handover(Japan)" }, offers);
				Assert.DoesNotContain("Satellite Handover(South Korea) [hidden]", Values(output, "NegSugAddObjectLabel"));
			}
		}

		// A war on North Korea (2): the attack window, the target, 150 missiles (5 at once, the rest in series), the window closed.
		static readonly string[] War = { "touch Country2", "wait 0.5", "call GameManager.RightButtonClicked 4", "wait 0.5", "touch Country2",
			"type ATLaunchingCountInput 150", "call GameManager.AttackInputCompleted", "call GameManager.LaunchButtonClicked", "wait 1", "call GameManager.RightButtonClicked 4" };

		[Fact]
		public void J31_AtWarTheEnemyOnlyProposesPeaceWhenBadlyBeatenSoWeDo()
		{
			// The enemy proposes peace (popup, countdown, negotiation window) once it lost 30 % more of its people than we did;
			// here North Korea loses far less, so the popup stays closed while the suggestion coroutine goes over the war.
			string output = new Game().Play(Game.NewGame(1), Cmds(War.Concat(new[] { "wait 40", "show NegotiationPopupPanel",
				// The mistake: "no" with no proposal on screen closes nothing.
				"click NegotiationPopupButton yes=false", "show NegotiationPopupPanel",
				// Peace is offered only at war; it goes on both sides.
				"select 2", "show CIText", "call GameManager.RightButtonClicked 6", "show NegSugSelectableViewOpponent",
				"click NegotiationSuggestionAddingObject offer.offerCode=0", "show NegSugAddedOpponentOfferView", "show NegSugAddedPlayerOfferView",
				"click NegotiationSuggestButton", "wait 1", "select 2", "show CIText" }).ToArray()));
			Assert.Equal(new[] { " [hidden]", " [hidden]" }, Values(output, "NPName"));
			string[] info = Values(output, "CIText");
			Assert.StartsWith(@"Status : Enemy\n", info[0]);
			Assert.Equal("Peace Agreement", Values(output, "NegSugAddObjectLabel")[0]);
			Assert.Equal(new[] { "Peace Agreement", "Peace Agreement" }, Values(output, "NegAddedOfferName"));
			// Accepted (90 %, seed 7): no more enemies, friendship -1 each way then +2 for the agreement.
			Assert.Matches(@"^Status : Normal\\nStability : [\d.]+\\nFriendship : 2\\n", info[1]);
		}

		[Fact]
		public void AnOfferAlreadyAddedStaysGreyedWhenPeaceIsAdded()
		{
			// At war: our satellite, reparations, then peace (added on both sides); the satellite can't be added a second time.
			string output = new Game().Play(Game.NewGame(1), Cmds(War.Concat(new[] { "select 2", "call GameManager.RightButtonClicked 6",
				"click NegotiationSuggestionCentralTabButton isOpponents=false", Offer + "4", Offer + "1", "click NegotiationReparationDoneButton", Offer + "0", Offer + "4",
				"show NegSugAddedPlayerOfferView", "click NegotiationSuggestButton", "wait 1" }).ToArray()));
			Assert.Equal(new[] { "Peace Agreement", "South Korea hands over its satellites", "War Reparations(10%)" }, Values(output, "NegAddedOfferName").OrderBy(s => s));
		}

		[Fact]
		public void J32_J33_ConqueredCountryBecomesAColonyThenIndependent()
		{
			string output = new Game().Play(Game.NewGame(1), Cmds(War.Concat(new[] { "wait 200", "show OccupationSelectWindow",
				"click OccupationDescriptionOpenButton", "click OccupationDescriptionButton buttonCode=3", "show OCCRightText",
				"click OccupationDescriptionCloseButton", "show OCCRightText",
				"click OccupationSelectButton buttonCode=2", "show OccText", "wait 1", "show BottomWorldNews", "select 2", "show CIText",
				// Negotiation with our own colony is refused.
				"call GameManager.RightButtonClicked 6", "show WrongLabelUI",
				"call GameManager.RightButtonClicked 5", "show IndependenceAskText",
				// The mistake: "no" keeps the colony.
				"click IndependenceAskNoButton", "show IndependenceAskText", "show CIText",
				"call GameManager.RightButtonClicked 5", "click IndependenceAskProceedButton", "show IndependenceAskText", "show CIText", "wait 0.5", "show BottomWorldNews" }).ToArray()));
			Assert.Equal("North Korea has surrendered.\\n\\nChoose how to occupy the country.", Values(output, "OccText")[0]);
			string[] guide = Values(output, "OCCRightText");
			Assert.StartsWith("The country becomes your colony", guide[0]);
			Assert.EndsWith("[hidden]", guide[1]);
			Assert.EndsWith("[hidden]", Values(output, "OccText")[1]);
			string[] news = Values(output, "BottomWorldNews"), info = Values(output, "CIText");
			Assert.Equal("North Korea became a colony of South Korea.", news[0]);
			Assert.StartsWith(@"Status : Colony\nRuling country : South Korea\n", info[0]);
			Assert.Equal("You cannot negotiate with this country.", Values(output, "WrongLabelUI")[0]);
			string[] ask = Values(output, "IndependenceAskText");
			Assert.Equal("Grant independence to North Korea? The country will become an independent state again.", ask[0]);
			Assert.EndsWith("[hidden]", ask[1]);
			Assert.StartsWith(@"Status : Colony\n", info[1]);
			Assert.EndsWith("[hidden]", ask[2]);
			Assert.StartsWith(@"Status : Normal\nStability : 30.0\nFriendship : 0\n", info[2]);
			Assert.Equal("North Korea was granted independence by South Korea.", news[1]);
		}

		[Fact]
		public void NegotiationIsBlockedFourteenDaysAfterEightFailuresInTen()
		{
			// A proposal with nothing on one side has 0 %: ten of them fail, which blocks negotiation for 14 days; then it opens again.
			string[] fail = { "select 3", "call GameManager.RightButtonClicked 6", "click NegotiationSuggestButton" };
			string output = new Game().Play(Game.NewGame(1), Cmds(Enumerable.Repeat(fail, 10).SelectMany(c => c).Concat(new[] {
				"select 5", "call GameManager.RightButtonClicked 6", "show WrongLabelUI", "show NegSugTabOpponentName",
				"wait 64", "select 5", "call GameManager.RightButtonClicked 6", "show NegSugTabOpponentName" }).ToArray()));
			Assert.Equal("Negotiation is blocked for 14 more days.", Values(output, "WrongLabelUI")[0]);
			Assert.Equal(new[] { "Japan [hidden]", "Taiwan" }, Values(output, "NegSugTabOpponentName"));
		}

		[Theory]
		[InlineData(0, @"^Status : Merged\\nRuling country : South Korea\\n", "North Korea was merged into South Korea.")]
		[InlineData(3, @"^Status : Puppet\\nStability : Puppet\(30\.0\)", "North Korea became a puppet state of South Korea.")]
		[InlineData(4, @"^Status : Ruined\\nStability : 0\.0\\nFriendship : \d+\\nPopulation : 1\\n", "North Korea was ruined by South Korea.")]
		public void OccupiedCountryIsMergedMadeAPuppetOrRuined(int option, string info, string news)
		{
			string output = new Game().Play(Game.NewGame(1), War.Concat(new[] { "wait 200", "click OccupationSelectButton buttonCode=" + option,
				"wait 1", "show BottomWorldNews" }).Concat(Cmds("select 2", "show CIText")).ToArray());
			Assert.Equal(news, Values(output, "BottomWorldNews")[0]);
			Assert.Matches(info, Values(output, "CIText").Last());
		}
	}
}
