/*
 * Defines integer-backed enumerations for API result and error codes, screen identifiers, coin
 * slammer kinds, attack and damage kinds, attribute bit flags, direction and deck positions. The
 * file holds no logic.
 */
using System;


#region API

public enum APIResultCode
{

	OK = 0,
	NG = 1,

}

public enum APIErrorCode
{

	/// <summary>
	/// None is -1, so it stays distinct from Another, which takes 0, the default value of an unset
	/// APIErrorCode.
	/// </summary>
	None = -1,
	Another = 0,

	DB = 1,
	Parameter = 2,
	Hash = 3,
	Login = 4,
	GachaPoint = 5,
	Inconsistent = 6,
	Maintenance = 7,
	ServiceEnd = 8,
	Account = 9,
	PHPError = 10,
	InvalidPresentId = 11,
	ReceivePresent = 12,
	StaminaShortage = 13,
	EventQuestTimeout = 14,
	InvalidQuestId = 15,
	InvalidUnitUniqueId = 16,
	MoneyShortage = 17,
	StaminaMax = 18,
	DiaShortage = 19,
	GachaTimeout = 20,
	FrameMax = 21,
	InvalidUser = 22,
	AlreadyFriend = 23,
	FriendFrameMax = 24,
	OppFriendFrameMax = 25,
	PermitFriend = 26,
	RejectFriend = 27,
	OppCancelFriend = 28,
    ReceiptError = 29,
    ReceiptDuplicate = 30

}

#endregion


public enum ContentTypes
{
	/// <summary>
	/// Screens are grouped by hundreds, for example 100 to 160 for slammer screens, with gaps
	/// inside each group. Casting a number that falls in a gap gives a value with no name.
	/// </summary>
	None = -1,
	HomeMain = 0,
	PresentList = 10,
	PresentDetail = 15,
	MissionList = 20,
	QuestArea = 30,
	QuestSchool = 32,
	QuestList = 34,
	EventList = 40,
	EventQuestList = 42,
	QuestHelper = 50,
	QuestDetail = 55,

	SlammerMain = 100,
	SlammerList = 110,
	SlammerDetail = 120,
	DeckEdit = 130,
	DeckSelect = 135,
	MixedBaseSelect = 140,
	Mixed = 142,
	MixedSelect = 144,
	MixedEffect = 146,
	MixedResult = 148,
	EvolutionBaseSelect = 150,
	Evolution = 152,
	EvolutionEffect = 154,
	EvolutionResult = 156,
	SellSlammer = 160,

	ShopMain = 200,
	ProductList = 210,

    GachaMain = 300,
    GachaDetail = 310,
    GachaEffect = 315,
	GachaResult = 320,
	GachaOpenEffect = 330,

	FriendMain = 400,
	FriendList = 410,
	FriendSearch = 420,
	FriendPermit = 430,
	FriendRequest = 440,
	FriendInfo = 450,

	OtherMain = 500,
	Help = 505,
	Settings = 510,
	TransferPassword = 520,
	Support = 525,
	UserInfoEdit = 530
}

public enum CoinSlammerTypes
{

	/// <summary>
	/// Unknown takes 0, the default value of an unset field of this type.
	/// </summary>
	Unknown = 0,

	// Nomal
	AttributeNormalGenbu = 1,
	AttributeNormalByakko = 2,
	AttributeNormalSeiryu = 3,
	AttributeNormalSuzaku = 4,

	Heal = 5,
	Jammer = 6,
	Explosion = 7,

	// Big
	AttributeBigGenbu = 8,
	AttributeBigByakko = 9,
	AttributeBigSeiryu = 10,
	AttributeBigSuzaku = 11,

	// Gimmick
	SprayGenbu = 12,
	SprayByakko = 13,
	SpraySeiryu = 14,
	SpraySuzaku = 15,

	DopingHp = 16,
	PoisonGas = 17,
	Decay = 18,

	// enchanting
	Bucket = 19,
	Torch = 20,
	Light = 21

}

public enum AttackForceTypes
{
	None = 0,
	Damage = 1,
	Up = 2,
	Blow = 3
}

public enum DamageAttributeTypes
{
	Normal = 0,
	Weak = 1,
	Strong = 2,
}

/// <summary>
/// Each member is a single distinct bit, so members combine with |; Genbu | Suzaku is 0x02 | 0x10 =
/// 0x12. None is bit 0x01, not zero, so a value of 0 matches no member.
/// </summary>
[Flags]
public enum AttributeFlags
{
	None	= 0x00000001,
	Genbu	= 0x00000002,
	Byakko	= 0x00000004,
	Seiryu	= 0x00000008,
	Suzaku	= 0x00000010
}

public enum Direction
{
	Vertical = 0,
	Horizontal = 1
}

public enum DeckUnitTypes
{
	/// <summary>
	/// Slots are numbered from 0, matching DeckLeaderTypes Unit1 to Unit3 value for value.
	/// </summary>
	Main = 0,
	Sub1 = 1,
	Sub2 = 2
}

public enum DeckLeaderTypes
{
	Unit1 = 0,
	Unit2 = 1,
	Unit3 = 2
}
