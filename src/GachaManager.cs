/*
 * Sells gacha cards for 1000 gold and animates each card from a start point to a slot picked by
 * its card number. When a card lands, it asks MixManager to spawn the matching monster. Cards
 * still in flight are tracked in two parallel lists, and their count counts against the supply
 * limit.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GachaManager : MonoBehaviour {

    public RectTransform GachaButton;
    public Color         BridgeColor;
    public Color         DisableColor;
    public Transform       TempCardObj;
    public RectTransform   TempCardStartHead;
    public RectTransform   TempCardEndHead;
    public RectTransform[] targetPositions;

    /// <summary>
    /// Pending cards and their card numbers are added together and removed together when the card
    /// lands.
    /// </summary>
    public List<RectTransform> SpawnedCardObj = new List<RectTransform>();
    public List<int>           tempInt        = new List<int>();
    float                      startDuration  = 0.25f;
    float                      endDuration    = 0.7f;

    public void DoGacha() {
        // Checks run in a fixed order: full supply is denied in red, then low gold, then supply
        // that would be full once pending cards land, in yellow.
        if (DataManager.CurrentSupplyCount >= DataManager.MaxSupplyCount) {
            UIManager.Instance.SupplyDenied(Color.red);
            return;
        }

        if (DataManager.GOLD < 1000) {
            UIManager.Instance.CoinDenied();
            return;
        }

        // For example, with a maximum of 10, a current count of 8 and two cards in flight, 8 + 2 =
        // 10 is denied.
        if(DataManager.CurrentSupplyCount + SpawnedCardObj.Count >= DataManager.MaxSupplyCount) {
            Debug.Log("Supple Over");
            UIManager.Instance.SupplyDenied(Color.yellow);
            return;
        }

        DataManager.SetCoin(false, 1000);
        AnimationOnPurchase();

        // The tutorial step is advanced before the card is spawned.
        if (TutorialManager.Instance.CompleteTutorial) {
            // NOTHING
        } else if (TutorialManager.Instance.CurrentSpawnedCount > 2) {
            if(TutorialManager.Instance.CurrentSteps.Equals(TutorialSteps.STEP_1))
                TutorialManager.Instance.DoTutorial(1);
        } else {
            TutorialManager.Instance.Tuto_1_OnNextSteps();        
        }

        DoAniAndSpawn();
    }

    void DoAniAndSpawn() {

        SoundManager.Instance.OnPickCard();

        RectTransform CardObj = Instantiate(TempCardObj.gameObject, TempCardStartHead).GetComponent<RectTransform>();

        // Random.Range with int bounds excludes 6, so card numbers run from 0 to 5 and
        // targetPositions needs six entries. Until the tutorial is complete, ran stays 0.
        int     ran       = 0;
        if (TutorialManager.Instance.CompleteTutorial) {
            ran = Random.Range(0, 6);
        } else {
            if (TutorialManager.Instance.CurrentSpawnedCount < 2) {
                ran = 0;
            }
        }

        SetCardParent(CardObj, true);
        AddOnTempList(ran, CardObj);

        CardObj.anchoredPosition3D = Vector3.zero;
        // The card rises 750 units from the start head, then moves to its slot. SetUpdate(true)
        // lets both stages run while Time.timeScale is 0.
        CardObj.DOAnchorPosY(CardObj.anchoredPosition.y + 750, startDuration).SetEase(Ease.OutSine).SetUpdate(true)
               .OnComplete(() => {
                                  // Moving the card under the end head as the last sibling draws
                                  // it above the other children during its second move.
                                  SetCardParent(CardObj, false);
                                  CardObj.DOAnchorPos(targetPositions[ran].anchoredPosition, endDuration).SetEase(Ease.InBack).SetUpdate(true)
                                         .OnComplete(() => {
                                                         SoundManager.Instance.OnCardArrived();
                                                         MixManager.Instance.SpawnByRandomGacha(ran);
                                                         RemoveOnTempList(ran, CardObj);
                                                     });

                                  // Scaling to 0.85 uses the same duration as the move, so both
                                  // end together.
                                  CardObj.DOScale(Vector3.one * 0.85f, endDuration);
                              });
    }

    void SetCardParent(Transform cardObj, bool isFirst) {
        if (isFirst) {
            cardObj.SetParent(TempCardStartHead);
            cardObj.transform.SetAsFirstSibling();
        }
        else {
            cardObj.SetParent(TempCardEndHead);
            cardObj.SetAsLastSibling();
        }
    }

    void AddOnTempList(int ranCount, RectTransform tp) {
        SpawnedCardObj.Add(tp);
        tempInt.Add(ranCount);
    }

    void RemoveOnTempList(int ranCount, RectTransform tp) {
        SpawnedCardObj.Remove(tp);
        // List.Remove drops the first equal card number, which keeps both lists the same length
        // even when cards land out of order.
        tempInt.Remove(ranCount);

        Destroy(tp.gameObject);
    }

    /// <summary>
    /// Killing the previous pulse and resetting the scale stops fast repeated taps from stacking
    /// growth.
    /// </summary>
    void AnimationOnPurchase() {
        GachaButton.DOKill();
        GachaButton.transform.localScale = Vector3.one;

        // Two yoyo loops grow the button to 1.1 and back over 0.2 seconds.
        GachaButton.DOScale(Vector3.one * 1.1f, 0.1f).SetUpdate(true).SetLoops(2, LoopType.Yoyo);
    }

}
