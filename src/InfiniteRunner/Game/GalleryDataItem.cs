
/*
 * Serializable gallery entry; MenuBarManager lists StaticData.galleryItems by index, titling only
 * unlocked entries.
 */
namespace InfiniteRunner.Game
{
	[System.Serializable]
	public class GalleryDataItem
	{
		public bool isGame;
		public int gameID;
		public bool isEvilCharacter;
		public string galleryItemTitle;
		public string galleryItemText;
		public string galleryItemImageLocked;
	}
}
