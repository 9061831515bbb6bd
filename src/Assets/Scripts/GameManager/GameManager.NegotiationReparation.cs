/*
 * Builds and maintains the two columns of offers added to a negotiation suggestion, one under
 * OBJ_NegotiationSuggestionAddedViewLeft and one under OBJ_NegotiationSuggestionAddedViewRight.
 * Which column an action targets depends on whether OBJ_NegAddingViewOpponentOffer is active. The
 * reparation window edits tempNegoReparationRate, and confirming turns that rate into an added
 * entry. The reset and per-entry remove handlers take entries out and re-enable the matching
 * source items in the adding lists. Each handler that changes a column restacks its children
 * vertically and then calls UpdateNegotitationSuccessRate with tempNegoData, so the displayed rate
 * follows the column contents.
 */
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Confirms the reparation window by inserting or replacing the single reparation entry in the
	/// active column. It then closes the window and recomputes the success rate.
	/// </summary>
	public void NegotiationSuggestionReparationDone()
	{
		// A rate of 1% or less adds nothing, and the early return leaves the window open.
		if (tempNegoReparationRate <= (float)0.01)
			return;
		// An active opponent-offer adding view sends the entry to the left column; otherwise it
		// goes to the right column.
		if (OBJ_NegAddingViewOpponentOffer.activeSelf)
		{
			bool isReparationExist = false;
			int index = 0;
			// The scan has no break, so if several reparation entries exist, index ends on the
			// last one.
			for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewLeft.transform.childCount; i++)
			{
				if (OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild (i).GetComponent<NegotiationSuggestionAddedOfferObject> ().offer.offerCode == (int)Database.NegotiationCode.REPARATION)
				{
					isReparationExist = true;
					index = i;
				}
			}

			if (isReparationExist)
			{
				// DestroyImmediate removes the child at once, so childCount and sibling indices
				// are already updated for SetSiblingIndex and the relayout loop below.
				DestroyImmediate(OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild (index).gameObject);

				// Setting transform.parent keeps world scale, which is why localScale is reset to
				// 1 right after parenting.
				GameObject addedOfferObj = Instantiate (PREF_NegotiationSuggestAddedOfferObject, Vector3.zero, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
				addedOfferObj.transform.parent = OBJ_NegotiationSuggestionAddedViewLeft.transform;
				addedOfferObj.transform.localScale = new Vector3(1f, 1f, 1f);
				// The label is the localized reparation name plus the rate as a percentage with
				// one decimal, e.g. 0.25 shows as "(25.0%)".
				addedOfferObj.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.dicNegotiationName[(int)Database.NegotiationCode.REPARATION]+ "(" + ((float)(tempNegoReparationRate*100f)).ToString("N1")+"%)";
				Database.NegotiationOfferData offer = new Database.NegotiationOfferData();
				offer.offerCode = (int)Database.NegotiationCode.REPARATION;
				offer.reparationRate = tempNegoReparationRate;
				// Hashing a random float yields a new offerUID. The remove handler matches added
				// entries and adding-list items by this value.
				offer.offerUID = StaticData.SHA.GenerateSHA256String(UnityEngine.Random.Range(0f, 1f).ToString());
				addedOfferObj.GetComponent<NegotiationSuggestionAddedOfferObject>().offer = offer;
				// The replacement is appended as the last child, so moving it to the removed
				// entry's index keeps the column order unchanged.
				addedOfferObj.transform.SetSiblingIndex(index);
				// Stacking starts at y = 244 and each entry takes 99 units, plus 45 more when
				// hasCapton is set. For three entries where only the second has hasCapton, the y
				// values are 244, 145 and 1.
				float tempPos = (float)(244f);

				for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewLeft.transform.childCount; i++)
				{
					OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).localPosition = new Vector3(0, tempPos, 0); 
					tempPos -= (float)(99);
					if (OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().hasCapton)
						tempPos -= (float)(45);
				}
			}
			else
			{
				// With no existing reparation entry, the new one stays at the end of the left
				// column.
				GameObject addedOfferObj = Instantiate (PREF_NegotiationSuggestAddedOfferObject, Vector3.zero, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
				addedOfferObj.transform.parent = OBJ_NegotiationSuggestionAddedViewLeft.transform;
				addedOfferObj.transform.localScale = new Vector3(1f, 1f, 1f);
				addedOfferObj.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.dicNegotiationName[(int)Database.NegotiationCode.REPARATION]+ "(" + ((float)(tempNegoReparationRate*100f)).ToString("N1")+"%)";
				Database.NegotiationOfferData offer = new Database.NegotiationOfferData();
				offer.offerCode = (int)Database.NegotiationCode.REPARATION;
				offer.reparationRate = tempNegoReparationRate;
				offer.offerUID = StaticData.SHA.GenerateSHA256String(UnityEngine.Random.Range(0f, 1f).ToString());
				addedOfferObj.GetComponent<NegotiationSuggestionAddedOfferObject>().offer = offer;
				float tempPos = (float)(244f);

				for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewLeft.transform.childCount; i++)
				{
					OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).localPosition = new Vector3(0, tempPos, 0); 
					tempPos -= (float)(99);

					if (OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().hasCapton)
						tempPos -= (float)(45);
				}
			}

		}
		else
		{
			// This mirrors the left-column logic, applied to
			// OBJ_NegotiationSuggestionAddedViewRight.
			bool isReparationExist = false;
			int index = 0;
			for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewRight.transform.childCount; i++)
			{
				if (OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild (i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer.offerCode == (int)Database.NegotiationCode.REPARATION)
				{
					isReparationExist = true;
					index = i;
				}
			}

			if (isReparationExist)
			{
				DestroyImmediate(OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild (index).gameObject);

				GameObject addedOfferObj = Instantiate (PREF_NegotiationSuggestAddedOfferObject, Vector3.zero, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
				addedOfferObj.transform.parent = OBJ_NegotiationSuggestionAddedViewRight.transform;
				addedOfferObj.transform.localScale = new Vector3(1f, 1f, 1f);
				// Unlike the left column, the percentage here is formatted with the default float
				// ToString instead of "N1".
				addedOfferObj.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.dicNegotiationName[(int)Database.NegotiationCode.REPARATION]+ "(" + ((float)(tempNegoReparationRate*100f)).ToString()+"%)";
				Database.NegotiationOfferData offer = new Database.NegotiationOfferData();
				offer.offerCode = (int)Database.NegotiationCode.REPARATION;
				offer.reparationRate = tempNegoReparationRate;
				offer.offerUID = StaticData.SHA.GenerateSHA256String(UnityEngine.Random.Range(0f, 1f).ToString());
				addedOfferObj.GetComponent<NegotiationSuggestionAddedOfferObject>().offer = offer;
				addedOfferObj.transform.SetSiblingIndex(index);
				float tempPos = (float)(244f);

				for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewRight.transform.childCount; i++)
				{
					OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).localPosition = new Vector3(0, tempPos, 0); 
					tempPos -= (float)(99);

					if (OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().hasCapton)
						tempPos -= (float)(45);
				}
			}
			else
			{
				// With no existing reparation entry, the new one is appended to the end of the
				// right column.
				GameObject addedOfferObj = Instantiate (PREF_NegotiationSuggestAddedOfferObject, Vector3.zero, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
				addedOfferObj.transform.parent = OBJ_NegotiationSuggestionAddedViewRight.transform;
				addedOfferObj.transform.localScale = new Vector3(1f, 1f, 1f);
				addedOfferObj.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.dicNegotiationName[(int)Database.NegotiationCode.REPARATION]+ "(" + ((float)(tempNegoReparationRate*100f)).ToString()+"%)";
				Database.NegotiationOfferData offer = new Database.NegotiationOfferData();
				offer.offerCode = (int)Database.NegotiationCode.REPARATION;
				offer.reparationRate = tempNegoReparationRate;
				offer.offerUID = StaticData.SHA.GenerateSHA256String(UnityEngine.Random.Range(0f, 1f).ToString());
				addedOfferObj.GetComponent<NegotiationSuggestionAddedOfferObject>().offer = offer;
				float tempPos = (float)(244f);

				for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewRight.transform.childCount; i++)
				{
					OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).localPosition = new Vector3(0, tempPos, 0); 
					tempPos -= (float)(99);

					if (OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().hasCapton)
						tempPos -= (float)(45);
				}
			}
		}
		// The window only closes after an entry is added; the early return above skips this step.
		OBJ_NegSugReparationWindow.SetActive (false);

		UpdateNegotitationSuccessRate(tempNegoData.isMySuggestion, tempNegoData);
	}

	/// <summary>
	/// Closes the reparation window without adding anything. If the suggestion is the player's own,
	/// it also posts a rejection news item.
	/// </summary>
	public void NegotiationReparationToolCloseButtonClicked()
	{
		if (tempNegoData.isMySuggestion)
		{
			// "@1" in the localized text is replaced with the player's country name. The news goes
			// to listOpponentCode[0], so that list must contain at least one entry.
			string reparationRejectedMessage = LocalizationUI.GetItem("NegotiationRejected").Replace("@1", Database.instance.arCountryData[Database.instance.myCountryCode].countryName);        
			AddNews(tempNegoData.listOpponentCode[0],  reparationRejectedMessage);
		}
		OBJ_NegSugReparationWindow.SetActive(false);
	}

	/// <summary>
	/// Moves the rate up or down by updownValue and shows the new value, keeping it between 0 and
	/// 1.
	/// </summary>
	public void NegotiationReparationSettingNumberButtonClicked(float updownValue)
	{
		// The bound is 1.001 rather than 1, so float drift after repeated steps does not block
		// reaching 100%. For example, from 0.95 a step of +0.1 gives 1.05 and is rejected, leaving
		// the rate unchanged.
		if ((tempNegoReparationRate + updownValue) > 1.001f || (tempNegoReparationRate + updownValue) < 0f)
			return;

		tempNegoReparationRate += updownValue;       
		// "@1" becomes the rate as a percentage with one decimal and "@2" becomes
		// reparationPaymentDaysDefaultValue.
		L_NegSugReparationSettingValue.text = LocalizationUI.GetItem("NegotiationSuggestionReparationSetting").Replace("@1", ((float)(tempNegoReparationRate*100f)).ToString ("N1")).Replace("@2",reparationPaymentDaysDefaultValue.ToString());
	}

	/// <summary>
	/// Clears both added columns and re-enables every item in both adding lists, then recomputes
	/// the success rate.
	/// </summary>
	public void NegotiationResetButtonClicked()
	{
		for (int i = 0; i < OBJ_NegAddingViewOpponentOffer.transform.childCount; i++)
		{
			OBJ_NegAddingViewOpponentOffer.transform.GetChild(i).GetComponent<NegotiationSuggestionAddingObject>().activated = true;
			// Beige text marks an adding item as available again; here the label is taken as the
			// item's first child.
			OBJ_NegAddingViewOpponentOffer.transform.GetChild(i).GetChild(0).GetComponent<UILabel>().color = ColorBeigeFont;
		}

		for (int i = 0; i < OBJ_NegAddingViewMyOffer.transform.childCount; i++)
		{
			OBJ_NegAddingViewMyOffer.transform.GetChild(i).GetComponent<NegotiationSuggestionAddingObject>().activated = true;
			OBJ_NegAddingViewMyOffer.transform.GetChild(i).GetChild(0).GetComponent<UILabel>().color = ColorBeigeFont;
		}

		// Both columns are emptied regardless of which adding view is active.
		NGUITools.DestroyChildren(OBJ_NegotiationSuggestionAddedViewLeft.transform);
		NGUITools.DestroyChildren(OBJ_NegotiationSuggestionAddedViewRight.transform);

		UpdateNegotitationSuccessRate(tempNegoData.isMySuggestion, tempNegoData);
	}

	/// <summary>
	/// Removes one added entry and re-enables its source in the adding lists, then restacks both
	/// columns.
	/// </summary>
	public void NegotiationAddedObjectIndividualRemoveButtonClicked(GameObject obj)
	{
		Database.NegotiationOfferData offer = obj.GetComponent<NegotiationSuggestionAddedOfferObject>().offer;

		// When the suggestion comes from the other side, offers listed in listMustContainingOffers
		// cannot be removed. A PEACE offer is protected by code alone, while other offers are
		// protected only when their countryCode also matches.
		if (!tempNegoData.isMySuggestion)
		{
			for (int i = 0; i < tempNegoData.listMustContainingOffers.Count; i++)
			{
				if (offer.offerCode == tempNegoData.listMustContainingOffers [i].offerCode)
				{
					if (offer.offerCode == (int)Database.NegotiationCode.PEACE)
						return;

					if (offer.countryCode == tempNegoData.listMustContainingOffers [i].countryCode)
						return;
				}
			}
		}

		string tempUID = obj.GetComponent<NegotiationSuggestionAddedOfferObject>().offer.offerUID;
		// A PEACE entry is taken out of both columns, not just the active one. Only the first
		// PEACE child in each column is removed, and the branches differ only in which column is
		// searched first.
		if (OBJ_NegAddingViewOpponentOffer.activeSelf)
		{
			if (offer.offerCode == (int)Database.NegotiationCode.PEACE)
			{
				for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewLeft.transform.childCount; i++)
				{
					if (OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild (i).GetComponent<NegotiationSuggestionAddedOfferObject> ().offer.offerCode == (int)Database.NegotiationCode.PEACE)
					{
						DestroyImmediate(OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild (i).gameObject);
						break;
					}
				}

				for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewRight.transform.childCount; i++)
				{
					if (OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild (i).GetComponent<NegotiationSuggestionAddedOfferObject> ().offer.offerCode == (int)Database.NegotiationCode.PEACE)
					{
						DestroyImmediate(OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild (i).gameObject);
						break;
					}
				}
			}
		}
		else
		{
			if (offer.offerCode == (int)Database.NegotiationCode.PEACE)
			{
				for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewRight.transform.childCount; i++)
				{
					if (OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild (i).GetComponent<NegotiationSuggestionAddedOfferObject> ().offer.offerCode == (int)Database.NegotiationCode.PEACE)
					{
						DestroyImmediate(OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild (i).gameObject);
						break;
					}
				}

				for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewLeft.transform.childCount; i++)
				{
					if (OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild (i).GetComponent<NegotiationSuggestionAddedOfferObject> ().offer.offerCode == (int)Database.NegotiationCode.PEACE)
					{
						DestroyImmediate(OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild (i).gameObject);
						break;
					}
				}
			}
		}

		// For PEACE, the first PEACE item in each adding list is re-enabled. For other offers, the
		// item is matched by offerUID, checking the player's list first and the opponent's list
		// only if nothing matched.
		if (offer.offerCode == (int)Database.NegotiationCode.PEACE)
		{
			for (int i = 0; i < OBJ_NegAddingViewMyOffer.transform.childCount; i++)
			{
				if (OBJ_NegAddingViewMyOffer.transform.GetChild (i).GetComponent<NegotiationSuggestionAddingObject> ().offer.offerCode == (int)Database.NegotiationCode.PEACE)
				{
					OBJ_NegAddingViewMyOffer.transform.GetChild (i).GetComponent<NegotiationSuggestionAddingObject>().activated = true;
					// Here the label is found by the child name "NegSugAddObjectLabel", whereas
					// the reset handler uses the first child.
					OBJ_NegAddingViewMyOffer.transform.GetChild(i).Find("NegSugAddObjectLabel").GetComponent<UILabel>().color = ColorBeigeFont;
					break;
				}
			}
			for (int i = 0; i < OBJ_NegAddingViewOpponentOffer.transform.childCount; i++)
			{
				if (OBJ_NegAddingViewOpponentOffer.transform.GetChild (i).GetComponent<NegotiationSuggestionAddingObject> ().offer.offerCode == (int)Database.NegotiationCode.PEACE)
				{
					OBJ_NegAddingViewOpponentOffer.transform.GetChild (i).GetComponent<NegotiationSuggestionAddingObject>().activated = true;
					OBJ_NegAddingViewOpponentOffer.transform.GetChild(i).Find("NegSugAddObjectLabel").GetComponent<UILabel>().color = ColorBeigeFont;
					break;
				}
			}
		}
		else
		{
			bool isFoundInMyOffer = false;
			for (int i = 0; i < OBJ_NegAddingViewMyOffer.transform.childCount; i++)
			{
				if (OBJ_NegAddingViewMyOffer.transform.GetChild (i).GetComponent<NegotiationSuggestionAddingObject> ().offer.offerUID == tempUID)
				{
					Debug.Log("1 uid "+offer.offerUID);
					OBJ_NegAddingViewMyOffer.transform.GetChild (i).GetComponent<NegotiationSuggestionAddingObject>().activated = true;
					OBJ_NegAddingViewMyOffer.transform.GetChild(i).Find("NegSugAddObjectLabel").GetComponent<UILabel>().color = ColorBeigeFont;
					isFoundInMyOffer = true;
					break;
				}
			}
			if (!isFoundInMyOffer)
			{
				for (int i = 0; i < OBJ_NegAddingViewOpponentOffer.transform.childCount; i++)
				{
					if (OBJ_NegAddingViewOpponentOffer.transform.GetChild (i).GetComponent<NegotiationSuggestionAddingObject> ().offer.offerUID == tempUID)
					{
						Debug.Log("2 uid "+offer.offerUID);
						OBJ_NegAddingViewOpponentOffer.transform.GetChild (i).GetComponent<NegotiationSuggestionAddingObject>().activated = true;
						OBJ_NegAddingViewOpponentOffer.transform.GetChild(i).Find("NegSugAddObjectLabel").GetComponent<UILabel>().color = ColorBeigeFont;
						break;
					}
				}
			}
		}

		// PEACE entries were already destroyed above, so this UID search runs only for other
		// offers. It removes the first match, checking the left column before the right.
		if (offer.offerCode != (int)Database.NegotiationCode.PEACE)
		{
			bool isRemovedFromLeft = false;
			for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewLeft.transform.childCount; i++)
			{
				if (OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild (i).GetComponent<NegotiationSuggestionAddedOfferObject> ().offer.offerUID == tempUID)
				{  
					DestroyImmediate(OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).gameObject);
					isRemovedFromLeft = true;
					break;
				}
			}

			if (!isRemovedFromLeft)
			{
				for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewRight.transform.childCount; i++)
				{
					if (OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild (i).GetComponent<NegotiationSuggestionAddedOfferObject> ().offer.offerUID == tempUID)
					{
						DestroyImmediate(OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild (i).gameObject);
						break;
					}
				}
			}
		}

		// Each column restacks from y = 244 with its own running offset, so removing an entry from
		// one column does not shift the other.
		float tempPos = (float)(244f);
		float temp2Pos = (float)(244f);
		for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewLeft.transform.childCount; i++)
		{
			OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).localPosition = new Vector3(0, tempPos, 0); 
			tempPos -= (float)(99);
			if (OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().hasCapton)
				tempPos -= (float)(45);
		}

		for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewRight.transform.childCount; i++)
		{
			OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).localPosition = new Vector3(0, temp2Pos, 0); 
			temp2Pos -= (float)(99);
			if (OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().hasCapton)
				temp2Pos -= (float)(45);
		}

		// The success rate is recomputed after both the removal and the restacking.
		UpdateNegotitationSuccessRate(tempNegoData.isMySuggestion, tempNegoData);
	}
}
