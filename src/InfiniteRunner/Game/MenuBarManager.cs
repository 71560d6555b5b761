using UnityEngine;
using SmartLocalization;

namespace InfiniteRunner.Game
{
	/// <summary>
	/// The screens the main menu's bar opens: the IAP store, social, messages and the gallery. One
	/// screen is open at a time; while one is open the level map ignores swipes.
	/// </summary>
	public class MenuBarManager : MonoBehaviour
	{
		public static MenuBarManager instance;

		private const float GALLERY_ITEM_HEIGHT = 0.75f;

		// The object holding IAPStore.
		public GameObject iapStorePanel;
		public GameObject socialPanel;
		public GameObject messagesPanel;
		public GameObject galleryPanel;
		// One row of galleryItemPrefab (holding a tk2dTextMesh, and a tk2dButton that sends
		// openGalleryItem) per gallery item is put under it.
		public GameObject galleryItemsParent;
		public GameObject galleryItemPrefab;

		public void Awake()
		{
			instance = this;
		}

		public bool IsMenuActive()
		{
			foreach (GameObject panel in Panels())
			{
				if (panel.activeSelf) return true;
			}
			return false;
		}

		public void showIAPStore()
		{
			Show(iapStorePanel);
		}

		public void showSocial()
		{
			Show(socialPanel);
		}

		public void showMessages()
		{
			Show(messagesPanel);
		}

		/// <summary>
		/// Lists every gallery item by title, a locked one as locked, and marks the gallery looked at.
		/// </summary>
		public void showGallery()
		{
			Show(galleryPanel);
			DataManager.instance.setGalleryLookedAt();
			GalleryDataItem[] items = StaticData.instance.galleryItems;
			for (int i = galleryItemsParent.transform.childCount; i < items.Length; i++)
			{
				GameObject row = Instantiate(galleryItemPrefab) as GameObject;
				row.name = "GalleryItem" + i;
				row.transform.parent = galleryItemsParent.transform;
				row.transform.localPosition = new Vector3(0, i * -GALLERY_ITEM_HEIGHT, 0);
				row.GetComponent<tk2dButton>().targetObject = gameObject;
			}
			for (int i = 0; i < items.Length; i++)
			{
				tk2dTextMesh title = galleryItemsParent.transform.GetChild(i).GetComponentInChildren<tk2dTextMesh>();
				title.text = DataManager.instance.isGalleryItemUnlocked(i) ? items[i].galleryItemTitle : LanguageManager.Instance.GetTextValue("gallery.locked");
			}
		}

		/// <summary>
		/// A tap on the gallery row of an item (the row's button): an unlocked item opens in the
		/// gallery pop-up, a locked one only tells the player so.
		/// </summary>
		public void openGalleryItem(tk2dButton row)
		{
			int index = row.transform.GetSiblingIndex();
			if (!DataManager.instance.isGalleryItemUnlocked(index))
			{
				PopUpGUIController.instance.showPopup(PopUpType.infoScreen, "gallery.lockedInfo");
				return;
			}
			GalleryPopUpGUIController.instance.showGalleryPopup(StaticData.instance.galleryItems[index]);
		}

		/// <summary>One step back: an open gallery item closes first, then the open screen.</summary>
		public void back()
		{
			if (GalleryPopUpGUIController.instance.gameObject.activeSelf)
			{
				GalleryPopUpGUIController.instance.hidePopUp();
				return;
			}
			Reset();
		}

		/// <summary>Closes every screen of the bar and an open gallery item.</summary>
		public void Reset()
		{
			GalleryPopUpGUIController.instance.hidePopUp();
			foreach (GameObject panel in Panels())
			{
				panel.SetActive(false);
			}
		}

		private void Show(GameObject shown)
		{
			foreach (GameObject panel in Panels())
			{
				panel.SetActive(panel == shown);
			}
		}

		private GameObject[] Panels()
		{
			return new GameObject[] { iapStorePanel, socialPanel, messagesPanel, galleryPanel };
		}
	}
}
