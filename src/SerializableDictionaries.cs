/*
 * Unity's serializer does not store open generic types, so each key and value pairing used here
 * gets its own empty concrete subclass marked Serializable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameObjectGameObjectDictionary : SerializableDictionary<GameObject, GameObject> { }

[Serializable]
public class QAndAEnumListGameObjectDictionary : SerializableDictionary<QAndAEnum, List<GameObject>> { }

[Serializable]
public class ChallengeLevelEnumListRoomDefDictionary : SerializableDictionary<ChallengeLevelEnum, List<RoomDef>> { }

[Serializable]
public class MainSceneEnumManualRoomDefDictionary : SerializableDictionary<MainSceneEnum, ManualRoomDef> { }

[Serializable]
public class LightQAndAEnumSpriteDictionary : SerializableDictionary<LightQAndAEnum, Sprite> { }
