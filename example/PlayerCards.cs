/*
 * Builds the two prefabs for one character index. Model makes a root carrying Character, with a
 * Body whose Holder child draws the mesh "char"+index, plus two Hands set 0.3 units to each side.
 * Card makes a 180 by 260 shop button and wires its PlayerData to the card's picture, lock, name
 * label, price holder and video button. Card needs the prefab Model returned for the same index.
 */
using UnityEngine;
using UnityEngine.UI;
using static Example.Builder;

namespace Example
{
	/// <summary>
	/// The thirteen characters: a model prefab that the balls wear, and a shop card prefab that
	/// carries its PlayerData.
	/// </summary>
	static class PlayerCards
	{
		public const int Count = 13;

		public static GameObject Model(int index)
		{
			GameObject root = Engine.CreatePrefab("Model" + index);
			var character = root.Add<Character>();
			GameObject body = Obj("Body", root.transform);
			character.body = body.Add<Body>();
			GameObject holder = Obj("Holder", body.transform);
			// The same "char"+index id that Card uses as its picture sprite and store id, so a
			// model and its card match.
			holder.Add<MeshFilter>().mesh = Shape("char" + index);
			holder.Add<MeshRenderer>();
			character.body.holder = holder.transform;
			character.leftHand = Obj("LeftHand", root.transform, new Vector3(-0.3f, 0, 0)).Add<Hand>();
			character.rightHand = Obj("RightHand", root.transform, new Vector3(0.3f, 0, 0)).Add<Hand>();
			return root;
		}

		public static GameObject Card(int index, GameObject model)
		{
			string id = "char" + index;
			GameObject card = Engine.CreatePrefab(id);
			card.Add<RectTransform>().sizeDelta = new Vector2(180, 260);
			var touchArea = card.Add<Image>();
			touchArea.sprite = Blank("card");
			card.Add<Button>();
			var data = card.Add<PlayerData>();
			data.name = id;
			data.storeId = id;
			data.index = index;
			data.price = GlobalData.playerPrice;
			data.touchArea = touchArea;
			data.characterView = Picture("Image", card.transform, 0, 30, 150, 150, id).gameObject;
			data.locker = Picture("Lock", card.transform, 0, 30, 60, 60, "lock").gameObject;
			// The name text starts empty.
			data.nameHolder = Label("NameHolder", card.transform, 0, -70, string.Empty, 180, 40).gameObject;
			data.priceHolder = Ui("PriceHolder", card.transform, 0, -110, 120, 40);
			// The price text starts empty, as a child of PriceHolder.
			Label("Text", data.priceHolder.transform, 0, 0, string.Empty, 120, 40);
			data.watchVideoAd = Btn("WatchVideoAd", card.transform, 60, 100, null, "Video", 70, 50).gameObject;
			// All three character slots of the card point at the one model prefab.
			data.firstCharacter = data.secondCharacter = data.thirdCharacter = model;
			// The press animation moves the character picture and the lock.
			var press = card.Add<ButtonAnimation2>();
			press.rect1 = data.characterView.GetComponent<RectTransform>();
			press.rect2 = data.locker.GetComponent<RectTransform>();
			return card;
		}
	}
}
