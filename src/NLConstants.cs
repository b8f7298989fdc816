/*
 * Shared constants: enemy action codes, two special-counter kinds, layer numbers with matching bit
 * masks, and friend, mission, icon-text and purchase-result states. It also holds the string keys
 * used to index JSON dictionaries, HTTP error kinds and a dictionary-based save interface. Nothing
 * here holds state or runs logic; other code compares against these values or passes them as
 * dictionary keys. LayerMaskNo must stay in step with LayerNo, and many JsonKey strings are shared
 * by constants in different regions, so an edit in one place can silently change another. The
 * using directive serves only the Dictionary type in ISaveData.
 */
using System.Collections.Generic;

/// <summary>
/// Every value is written out and falls into separate blocks: 1–231, 1000–1112, 2000–2083,
/// 3000–3068, 4000–4063 and 5000–5002. Numbers between blocks have no name. Casting such an int,
/// for example 232 or 1500, still gives an EnemyActionTypes value, but Enum.IsDefined reports
/// false, ToString prints the bare number, and a switch over the named members falls to its default
/// branch.
/// </summary>
public enum EnemyActionTypes
{
    /// <summary>
    /// None is 0 and therefore default(EnemyActionTypes), the value of an unassigned field or a
    /// fresh array element.
    /// </summary>
    None = 0,

	/// <summary>
	/// This block runs without gaps from 1 to 231, 231 members in all. Because each value is
	/// explicit, declaration order does not matter. A new member needs an unused number, since two
	/// names on one value make ToString return either name.
	/// </summary>
	Action1 = 1,
    Action2 = 2,
    Action3 = 3,
    Action4 = 4,
    Action5 = 5,
    Action6 = 6,
    Action7 = 7,
    Action8 = 8,
    Action9 = 9,
    Action10 = 10,
    Action11 = 11,
    Action12 = 12,
    Action13 = 13,
    Action14 = 14,
    Action15 = 15,
    Action16 = 16,
    Action17 = 17,
    Action18 = 18,
    Action19 = 19,
    Action20 = 20,
    Action21 = 21,
    Action22 = 22,
    Action23 = 23,
    Action24 = 24,
    Action25 = 25,
    Action26 = 26,
    Action27 = 27,
    Action28 = 28,
    Action29 = 29,
    Action30 = 30,
    Action31 = 31,
    Action32 = 32,
    Action33 = 33,
    Action34 = 34,
    Action35 = 35,
    Action36 = 36,
    Action37 = 37,
    Action38 = 38,
    Action39 = 39,
    Action40 = 40,
    Action41 = 41,
    Action42 = 42,
    Action43 = 43,
    Action44 = 44,
    Action45 = 45,
    Action46 = 46,
    Action47 = 47,
    Action48 = 48,
    Action49 = 49,
    Action50 = 50,
    Action51 = 51,
    Action52 = 52,
    Action53 = 53,
    Action54 = 54,
    Action55 = 55,
    Action56 = 56,
    Action57 = 57,
    Action58 = 58,
    Action59 = 59,
    Action60 = 60,
    Action61 = 61,
    Action62 = 62,
    Action63 = 63,
    Action64 = 64,
    Action65 = 65,
    Action66 = 66,
    Action67 = 67,
    Action68 = 68,
    Action69 = 69,
    Action70 = 70,
    Action71 = 71,
    Action72 = 72,
    Action73 = 73,
    Action74 = 74,
    Action75 = 75,
    Action76 = 76,
    Action77 = 77,
    Action78 = 78,
    Action79 = 79,
    Action80 = 80,
    Action81 = 81,
    Action82 = 82,
    Action83 = 83,
    Action84 = 84,
    Action85 = 85,
    Action86 = 86,
    Action87 = 87,
    Action88 = 88,
    Action89 = 89,
    Action90 = 90,
    Action91 = 91,
    Action92 = 92,
    Action93 = 93,
    Action94 = 94,
    Action95 = 95,
    Action96 = 96,
    Action97 = 97,
    Action98 = 98,
    Action99 = 99,
    Action100 = 100,
    Action101 = 101,
    Action102 = 102,
    Action103 = 103,
    Action104 = 104,
    Action105 = 105,
    Action106 = 106,
    Action107 = 107,
    Action108 = 108,
    Action109 = 109,
    Action110 = 110,
    Action111 = 111,
    Action112 = 112,
    Action113 = 113,
    Action114 = 114,
    Action115 = 115,
    Action116 = 116,
    Action117 = 117,
    Action118 = 118,
    Action119 = 119,
    Action120 = 120,
    Action121 = 121,
    Action122 = 122,
    Action123 = 123,
    Action124 = 124,
    Action125 = 125,
    Action126 = 126,
    Action127 = 127,
    Action128 = 128,
    Action129 = 129,
    Action130 = 130,
    Action131 = 131,
    Action132 = 132,
    Action133 = 133,
    Action134 = 134,
    Action135 = 135,
    Action136 = 136,
    Action137 = 137,
    Action138 = 138,
    Action139 = 139,
    Action140 = 140,
    Action141 = 141,
    Action142 = 142,
    Action143 = 143,
    Action144 = 144,
    Action145 = 145,
    Action146 = 146,
    Action147 = 147,
    Action148 = 148,
    Action149 = 149,
    Action150 = 150,
    Action151 = 151,
    Action152 = 152,
    Action153 = 153,
    Action154 = 154,
    Action155 = 155,
    Action156 = 156,
    Action157 = 157,
    Action158 = 158,
    Action159 = 159,
    Action160 = 160,
    Action161 = 161,
    Action162 = 162,
    Action163 = 163,
    Action164 = 164,
    Action165 = 165,
    Action166 = 166,
    Action167 = 167,
    Action168 = 168,
    Action169 = 169,
    Action170 = 170,
    Action171 = 171,
    Action172 = 172,
    Action173 = 173,
    Action174 = 174,
    Action175 = 175,
    Action176 = 176,
    Action177 = 177,
    Action178 = 178,
    Action179 = 179,
    Action180 = 180,
    Action181 = 181,
    Action182 = 182,
    Action183 = 183,
    Action184 = 184,
    Action185 = 185,
    Action186 = 186,
    Action187 = 187,
    Action188 = 188,
    Action189 = 189,
    Action190 = 190,
    Action191 = 191,
    Action192 = 192,
    Action193 = 193,
    Action194 = 194,
    Action195 = 195,
    Action196 = 196,
    Action197 = 197,
    Action198 = 198,
    Action199 = 199,
    Action200 = 200,
    Action201 = 201,
    Action202 = 202,
    Action203 = 203,
    Action204 = 204,
    Action205 = 205,
    Action206 = 206,
    Action207 = 207,
    Action208 = 208,
    Action209 = 209,
    Action210 = 210,
    Action211 = 211,
    Action212 = 212,
    Action213 = 213,
    Action214 = 214,
    Action215 = 215,
    Action216 = 216,
    Action217 = 217,
    Action218 = 218,
    Action219 = 219,
    Action220 = 220,
    Action221 = 221,
    Action222 = 222,
    Action223 = 223,
    Action224 = 224,
    Action225 = 225,
    Action226 = 226,
    Action227 = 227,
    Action228 = 228,
    Action229 = 229,
    Action230 = 230,
    Action231 = 231,

    /// <summary>
    /// Each later block starts on a multiple of 1000 and can grow up to the next one without
    /// collisions. This one holds 113 members, 1000 through 1112.
    /// </summary>
    Action1000 = 1000,
    Action1001 = 1001,
    Action1002 = 1002,
    Action1003 = 1003,
    Action1004 = 1004,
    Action1005 = 1005,
    Action1006 = 1006,
    Action1007 = 1007,
    Action1008 = 1008,
    Action1009 = 1009,
    Action1010 = 1010,
    Action1011 = 1011,
    Action1012 = 1012,
    Action1013 = 1013,
    Action1014 = 1014,
    Action1015 = 1015,
    Action1016 = 1016,
    Action1017 = 1017,
    Action1018 = 1018,
    Action1019 = 1019,
    Action1020 = 1020,
    Action1021 = 1021,
    Action1022 = 1022,
    Action1023 = 1023,
    Action1024 = 1024,
    Action1025 = 1025,
    Action1026 = 1026,
    Action1027 = 1027,
    Action1028 = 1028,
    Action1029 = 1029,
    Action1030 = 1030,
    Action1031 = 1031,
    Action1032 = 1032,
    Action1033 = 1033,
    Action1034 = 1034,
    Action1035 = 1035,
    Action1036 = 1036,
    Action1037 = 1037,
    Action1038 = 1038,
    Action1039 = 1039,
    Action1040 = 1040,
    Action1041 = 1041,
    Action1042 = 1042,
    Action1043 = 1043,
    Action1044 = 1044,
    Action1045 = 1045,
    Action1046 = 1046,
    Action1047 = 1047,
    Action1048 = 1048,
    Action1049 = 1049,
    Action1050 = 1050,
    Action1051 = 1051,
    Action1052 = 1052,
    Action1053 = 1053,
    Action1054 = 1054,
    Action1055 = 1055,
    Action1056 = 1056,
    Action1057 = 1057,
    Action1058 = 1058,
    Action1059 = 1059,
    Action1060 = 1060,
    Action1061 = 1061,
    Action1062 = 1062,
    Action1063 = 1063,
    Action1064 = 1064,
    Action1065 = 1065,
    Action1066 = 1066,
    Action1067 = 1067,
    Action1068 = 1068,
    Action1069 = 1069,
    Action1070 = 1070,
    Action1071 = 1071,
    Action1072 = 1072,
    Action1073 = 1073,
    Action1074 = 1074,
    Action1075 = 1075,
    Action1076 = 1076,
    Action1077 = 1077,
    Action1078 = 1078,
    Action1079 = 1079,
    Action1080 = 1080,
    Action1081 = 1081,
    Action1082 = 1082,
    Action1083 = 1083,
    Action1084 = 1084,
    Action1085 = 1085,
    Action1086 = 1086,
    Action1087 = 1087,
    Action1088 = 1088,
    Action1089 = 1089,
    Action1090 = 1090,
    Action1091 = 1091,
    Action1092 = 1092,
    Action1093 = 1093,
    Action1094 = 1094,
    Action1095 = 1095,
    Action1096 = 1096,
    Action1097 = 1097,
    Action1098 = 1098,
    Action1099 = 1099,
    Action1100 = 1100,
    Action1101 = 1101,
    Action1102 = 1102,
    Action1103 = 1103,
    Action1104 = 1104,
    Action1105 = 1105,
    Action1106 = 1106,
    Action1107 = 1107,
    Action1108 = 1108,
    Action1109 = 1109,
    Action1110 = 1110,
    Action1111 = 1111,
    Action1112 = 1112,

    /// <summary>
    /// 84 members, 2000 through 2083, contiguous.
    /// </summary>
    Action2000 = 2000,
    Action2001 = 2001,
    Action2002 = 2002,
    Action2003 = 2003,
    Action2004 = 2004,
    Action2005 = 2005,
    Action2006 = 2006,
    Action2007 = 2007,
    Action2008 = 2008,
    Action2009 = 2009,
    Action2010 = 2010,
    Action2011 = 2011,
    Action2012 = 2012,
    Action2013 = 2013,
    Action2014 = 2014,
    Action2015 = 2015,
    Action2016 = 2016,
    Action2017 = 2017,
    Action2018 = 2018,
    Action2019 = 2019,
    Action2020 = 2020,
    Action2021 = 2021,
    Action2022 = 2022,
    Action2023 = 2023,
    Action2024 = 2024,
    Action2025 = 2025,
    Action2026 = 2026,
    Action2027 = 2027,
    Action2028 = 2028,
    Action2029 = 2029,
    Action2030 = 2030,
    Action2031 = 2031,
    Action2032 = 2032,
    Action2033 = 2033,
    Action2034 = 2034,
    Action2035 = 2035,
    Action2036 = 2036,
    Action2037 = 2037,
    Action2038 = 2038,
    Action2039 = 2039,
    Action2040 = 2040,
    Action2041 = 2041,
    Action2042 = 2042,
    Action2043 = 2043,
    Action2044 = 2044,
    Action2045 = 2045,
    Action2046 = 2046,
    Action2047 = 2047,
    Action2048 = 2048,
    Action2049 = 2049,
    Action2050 = 2050,
    Action2051 = 2051,
    Action2052 = 2052,
    Action2053 = 2053,
    Action2054 = 2054,
    Action2055 = 2055,
    Action2056 = 2056,
    Action2057 = 2057,
    Action2058 = 2058,
    Action2059 = 2059,
    Action2060 = 2060,
    Action2061 = 2061,
    Action2062 = 2062,
    Action2063 = 2063,
    Action2064 = 2064,
    Action2065 = 2065,
    Action2066 = 2066,
    Action2067 = 2067,
    Action2068 = 2068,
    Action2069 = 2069,
    Action2070 = 2070,
    Action2071 = 2071,
    Action2072 = 2072,
    Action2073 = 2073,
    Action2074 = 2074,
    Action2075 = 2075,
    Action2076 = 2076,
    Action2077 = 2077,
    Action2078 = 2078,
    Action2079 = 2079,
    Action2080 = 2080,
    Action2081 = 2081,
    Action2082 = 2082,
    Action2083 = 2083,

    /// <summary>
    /// 69 members, 3000 through 3068, contiguous.
    /// </summary>
    Action3000 = 3000,
    Action3001 = 3001,
    Action3002 = 3002,
    Action3003 = 3003,
    Action3004 = 3004,
    Action3005 = 3005,
    Action3006 = 3006,
    Action3007 = 3007,
    Action3008 = 3008,
    Action3009 = 3009,
    Action3010 = 3010,
    Action3011 = 3011,
    Action3012 = 3012,
    Action3013 = 3013,
    Action3014 = 3014,
    Action3015 = 3015,
    Action3016 = 3016,
    Action3017 = 3017,
    Action3018 = 3018,
    Action3019 = 3019,
    Action3020 = 3020,
    Action3021 = 3021,
    Action3022 = 3022,
    Action3023 = 3023,
    Action3024 = 3024,
    Action3025 = 3025,
    Action3026 = 3026,
    Action3027 = 3027,
    Action3028 = 3028,
    Action3029 = 3029,
    Action3030 = 3030,
    Action3031 = 3031,
    Action3032 = 3032,
    Action3033 = 3033,
    Action3034 = 3034,
    Action3035 = 3035,
    Action3036 = 3036,
    Action3037 = 3037,
    Action3038 = 3038,
    Action3039 = 3039,
    Action3040 = 3040,
    Action3041 = 3041,
    Action3042 = 3042,
    Action3043 = 3043,
    Action3044 = 3044,
    Action3045 = 3045,
    Action3046 = 3046,
    Action3047 = 3047,
    Action3048 = 3048,
    Action3049 = 3049,
    Action3050 = 3050,
    Action3051 = 3051,
    Action3052 = 3052,
    Action3053 = 3053,
    Action3054 = 3054,
    Action3055 = 3055,
    Action3056 = 3056,
    Action3057 = 3057,
    Action3058 = 3058,
    Action3059 = 3059,
    Action3060 = 3060,
    Action3061 = 3061,
    Action3062 = 3062,
    Action3063 = 3063,
    Action3064 = 3064,
    Action3065 = 3065,
    Action3066 = 3066,
    Action3067 = 3067,
    Action3068 = 3068,

    /// <summary>
    /// 64 members, 4000 through 4063, contiguous.
    /// </summary>
    Action4000 = 4000,
    Action4001 = 4001,
    Action4002 = 4002,
    Action4003 = 4003,
    Action4004 = 4004,
    Action4005 = 4005,
    Action4006 = 4006,
    Action4007 = 4007,
    Action4008 = 4008,
    Action4009 = 4009,
    Action4010 = 4010,
    Action4011 = 4011,
    Action4012 = 4012,
    Action4013 = 4013,
    Action4014 = 4014,
    Action4015 = 4015,
    Action4016 = 4016,
    Action4017 = 4017,
    Action4018 = 4018,
    Action4019 = 4019,
    Action4020 = 4020,
    Action4021 = 4021,
    Action4022 = 4022,
    Action4023 = 4023,
    Action4024 = 4024,
    Action4025 = 4025,
    Action4026 = 4026,
    Action4027 = 4027,
    Action4028 = 4028,
    Action4029 = 4029,
    Action4030 = 4030,
    Action4031 = 4031,
    Action4032 = 4032,
    Action4033 = 4033,
    Action4034 = 4034,
    Action4035 = 4035,
    Action4036 = 4036,
    Action4037 = 4037,
    Action4038 = 4038,
    Action4039 = 4039,
    Action4040 = 4040,
    Action4041 = 4041,
    Action4042 = 4042,
    Action4043 = 4043,
    Action4044 = 4044,
    Action4045 = 4045,
    Action4046 = 4046,
    Action4047 = 4047,
    Action4048 = 4048,
    Action4049 = 4049,
    Action4050 = 4050,
    Action4051 = 4051,
    Action4052 = 4052,
    Action4053 = 4053,
    Action4054 = 4054,
    Action4055 = 4055,
    Action4056 = 4056,
    Action4057 = 4057,
    Action4058 = 4058,
    Action4059 = 4059,
    Action4060 = 4060,
    Action4061 = 4061,
    Action4062 = 4062,
    Action4063 = 4063,

    /// <summary>
    /// Three members, 5000 through 5002, the highest values in the enum. They fit easily in the
    /// default int underlying type.
    /// </summary>
    Action5000 = 5000,
    Action5001 = 5001,
    Action5002 = 5002,
}

/// <summary>
/// The two members are contiguous from 0, so FrozenAttribute is also the default value. The values
/// can index a two-slot array directly.
/// </summary>
public enum EnemySpecialCounterTypes
{
    FrozenAttribute = 0,
    ParasiteAttribute = 1,
}

/// <summary>
/// Layer index numbers from 0 to 19, 17 constants in all, with 3, 6 and 7 left without a name.
/// LayerMaskNo holds the matching single-bit masks, so pass these where an index is taken and those
/// where a mask is taken.
/// </summary>
public static class LayerNo
{
    public const int DEFAULT = 0;
    public const int TRANSPARENT_FX = 1;
    public const int IGNORE_RAYCAST = 2;
    public const int WATER = 4;
    public const int UI = 5;
    public const int STAGE_FRAME = 8;
    public const int SLAMMER = 9;
    public const int ATTACK_ZONE = 10;
    public const int EFFECT = 11;
    public const int ITEM = 12;
    public const int ENEMY_SLAMMER = 13;
    public const int PLAYER_SLAMMER = 14;
    public const int TARGET_SLAMMER = 15;
    public const int BATTLE_STAGE = 16;
    public const int PLAYER_STAGE_FRAME = 17;
    public const int MOVE_SLAMMER = 18;
    public const int LIGHT_SLAMMER = 19;
}

/// <summary>
/// Each value equals 1 shifted left by the LayerNo constant of the same name, for example SLAMMER:
/// 1 &lt;&lt; 9 = 512. Masks therefore combine with bitwise OR: SLAMMER | ENEMY_SLAMMER = 512 +
/// 8192 = 8704. A test such as (mask &amp; ITEM) != 0 checks one layer. Changing a number in
/// LayerNo without updating this class breaks the pairing.
/// </summary>
public static class LayerMaskNo
{
    public const int DEFAULT = 1;
    public const int TRANSPARENT_FX = 2;
    public const int IGNORE_RAYCAST = 4;
    public const int WATER = 16;
    public const int UI = 32;
    public const int STAGE_FRAME = 256;
    public const int SLAMMER = 512;
    public const int ATTACK_ZONE = 1024;
    public const int EFFECT = 2048;
    public const int ITEM = 4096;
    public const int ENEMY_SLAMMER = 8192;
    public const int PLAYER_SLAMMER = 16384;
    public const int TARGET_SLAMMER = 32768;
    public const int BATTLE_STAGE = 65536;
    public const int PLAYER_STAGE_FRAME = 131072;
    public const int MOVE_SLAMMER = 262144;
    /// <summary>
    /// LIGHT_SLAMMER is 1 &lt;&lt; 19 = 524288, the highest bit used here. Layers up to 30 still
    /// give a positive int mask; 1 &lt;&lt; 31 would be negative.
    /// </summary>
    public const int LIGHT_SLAMMER = 524288;
}

/// <summary>
/// Unknown is -1, so default(FriendCondition) is Friend (0), not Unknown. A field that is never
/// assigned reads as Friend.
/// </summary>
public enum FriendCondition
{
    Unknown = -1,
    Friend = 0,
    Request = 1,
    Confirm = 2
}

/// <summary>
/// Delete is 0, so an uninitialised value of this type reads as Delete rather than as no action.
/// </summary>
public enum FriendInfoTypes
{
    Delete = 0,
    Permit = 1,
    Cancel = 2,
    Request = 3
}

/// <summary>
/// Members run contiguously from 0 to 8, with None as the default value.
/// </summary>
public enum IconTextTypes
{
    None = 0,
    Id = 1,
    Level = 2,
    Hp = 3,
    Attack = 4,
    Heal = 5,
    Ambition = 6,
    Rare = 7,
    Type = 8
}

/// <summary>
/// None is 0 and the default, so an unset result is distinct from both Success and Fail.
/// </summary>
public enum IAPResultTypes
{
    None = 0,
    Success = 1,
    Fail = 2,
    AvailableToPurchaseFailure = 3,
    PurchaseFailureReason = 4
}

/// <summary>
/// As with FriendCondition, Unknown is -1, so the default value is NotAchieved (0), not Unknown.
/// </summary>
public enum MissionStatusTypes
{
    Unknown = -1,
    NotAchieved = 0, // 未達成
    Achieved = 1, // 達成 
    Receipt = 2  // 受領済み
}

/// <summary>
/// Unknown is -1, so default(MissionTypes) is Once (0).
/// </summary>
public enum MissionTypes
{
    Unknown = -1,
    Once = 0,  // 1回のみ
    EveryDay = 1,  // 1日1回
    Weekly = 2,  // 週1回
    Limited = 3  // 期間限定
}

/// <summary>
/// Keys match by exact string, so constants with the same value are interchangeable in any lookup.
/// "level", "exp", "money", "unit_id", "id", "type", "name", "rate", "units", "quest", "hp", "atk"
/// and "words" each appear under more than one constant, so the JSON object being read, not the
/// constant's name, decides what comes back. Const values are copied into calling code at compile
/// time, so another assembly built against an old value keeps it until rebuilt.
/// </summary>
public static class JsonKey
{
    #region マスタ用その他
    public const string RESULT = "result";
    public const string ERROR_CD = "error_cd";
    public const string APP_VERSION = "app_ver";
    public const string REVIEW_APP_VERSION = "next_app_ver";
    /// <summary>
    /// Only this key carries a maintenance prefix. The message, start and end keys are the plain
    /// "message", "start_time" and "end_time"; the prefix exists only in their constant names.
    /// </summary>
    public const string MAINTENANCE = "is_maintenance";
    public const string MAINTENANCE_INFO = "maintenance_info";
    public const string MAINTENANCE_MESSAGE = "message";
    public const string MAINTENANCE_STARTTIME = "start_time";
    public const string MAINTENANCE_ENDTIME = "end_time";
    /// <summary>
    /// GACHA_DISABLED, QUEST_DISABLED and PURCHASE_DISABLED use bare feature words. "quest" is also
    /// the value of QUEST further down, so those two constants differ only in which object they are
    /// looked up in.
    /// </summary>
    public const string GACHA_DISABLED = "gacha";
    public const string QUEST_DISABLED = "quest";
    public const string PURCHASE_DISABLED = "purchase";
    public const string SERVER_TIME = "server_time";
    public const string ASSETBUNDLE_VERSION = "asset_bundle_no";
    #endregion

    #region ユーザー
    /// <summary>
    /// PLAYER_ID and USER_ID are separate keys, "player_id" and "user_id", and cannot stand in for
    /// each other.
    /// </summary>
    public const string PLAYER_ID = "player_id";
    public const string USER_ID = "user_id";
    public const string NICKNAME = "nickname";
    /// <summary>
    /// "level" is also UNIT_LEVEL, and "exp" below is shared by PLAYER_EXP, UNIT_EXP and QUEST_EXP.
    /// </summary>
    public const string PLAYER_LEVEL = "level";
    public const string MONEY = "money";
    public const string FREE_POINT = "free_point";
    public const string PAID_POINT = "paid_point";
    public const string POINT = "point";
    public const string REST_POINT = "rest_point";
    public const string FRIEND_POINT = "friend_point";
    public const string STAMINA = "stamina";
    /// <summary>
    /// NEXT_UPDATE_STAMINA and UPDATE_STAMINA_SECOND differ in their keys only by the "next_"
    /// prefix. Swapping the constants reads the other field without any error.
    /// </summary>
    public const string NEXT_UPDATE_STAMINA = "next_update_stamina_sec";
    public const string MAX_STAMINA = "max_stamina";
    public const string UPDATE_STAMINA_SECOND = "update_stamina_sec";
    public const string MAX_UNIT_COUNT = "max_unit_count";
    public const string MAX_FRIEND_COUNT = "max_friend_count";
    public const string SELECT_DECK = "selected_deck";
    public const string TUTORIAL_STATUS = "tutorial_status";
    public const string PLAYER_EXP = "exp";
    public const string PLAYER_NEXT_EXP = "next_exp";
    public const string BILLING_AMOUNT = "billing_amount";
    #endregion

    #region ユニット
    public const string UNIT = "unit";
    /// <summary>
    /// UNIT_ID maps to "mst_unit_id", while the key "unit_id" belongs to UNIT_UNIQUE_ID,
    /// ENEMY_UNIT_ID and ENEMY_DROP_UNIT_ID. Using UNIT_ID where "unit_id" is wanted finds a
    /// different field.
    /// </summary>
    public const string UNIT_ID = "mst_unit_id";
    public const string UNIT_UNIQUE_ID = "unit_id";
    public const string UNIT_TYPE_ID = "type_id";
    public const string UNIT_LEVEL = "level";
    public const string UNIT_HP = "hp";
    public const string UNIT_ATTACK = "atk";
    public const string UNIT_HEAL = "heal";
    /// <summary>
    /// The _ADD keys are separate fields from "hp", "atk" and "heal", so each base stat and its add
    /// value are read with different constants.
    /// </summary>
    public const string UNIT_HP_ADD = "hp_add";
    public const string UNIT_ATTACK_ADD = "atk_add";
    public const string UNIT_HEAL_ADD = "heal_add";
    public const string UNIT_EXP = "exp";
    public const string UNIT_LOCKED = "locked";
    public const string UNIT_AMBITION = "ambition";
    #endregion

    #region プレゼント
    public const string PRESENT_LIST = "present_list";
    public const string PRESENT_ID = "present_id";
    public const string PRESENT_TITLE = "title";
    public const string PRESENT_COMMENT = "comment";
    public const string PRESENT_TYPE = "type";
    /// <summary>
    /// PRESENT_UNIT_ID is the generic "id", shared with BATTLE_COINSLAMMER_ID and
    /// SCENARIO_PERFORMER_ID.
    /// </summary>
    public const string PRESENT_UNIT_ID = "id";
    public const string PRESENT_DATE = "date";
    /// <summary>
    /// PRESENT_COUNT ("num") and PRESENT_TOTAL_COUNT ("present_num") are distinct keys.
    /// </summary>
    public const string PRESENT_COUNT = "num";
    public const string PRESENT_TOTAL_COUNT = "present_num";
    #endregion

    #region クエスト
    public const string QUEST_LIST = "quest_list";
    public const string EVENT_ID = "event_id";
    public const string EVENT_REST_TIME = "rest_time";
    public const string QUEST = "quest";
    public const string QUEST_ID = "quest_id";
    public const string QUEST_NEED_STAMINA = "need_stamina";
    public const string QUEST_ACHIEVEMENT = "achievement";
    public const string QUEST_CLEAR_FLG = "is_clear";
    public const string AREA_ID = "area_id";
    #endregion

    #region アリーナ
    public const string RELEASE_FLG = "release_flag";
    #endregion

    #region スクール
    /// <summary>
    /// SCHOOL_LIST maps to the singular "school", which differs from the "_list" pattern used by
    /// QUEST_LIST and FRIEND_LIST.
    /// </summary>
    public const string SCHOOL_LIST = "school";
    public const string SCHOOL_ID = "school_id";
    #endregion

    #region フレンド
    public const string FRIEND_LIST = "friend_list";
    public const string FRIEND_REQUEST_LIST = "request_list";
    public const string FRIEND_CONFIRM_LIST = "confirm_list";
    public const string FRIEND_COUNT = "friend_num";
    public const string FRIEND_REQUEST_COUNT = "request_num";
    public const string FRIEND_CONFIRM_COUNT = "confirm_num";
    /// <summary>
    /// "name" is shared with GACHA_NAME and SCENARIO_PERFORMER_NAME.
    /// </summary>
    public const string FRIEND_NAME = "name";
    public const string ELAPSED_TIME = "elapsed_time";
    public const string LEADER_UNIT = "leader_unit";
    public const string FRIEND_INFO = "friend_info";
    public const string FRIEND_FLG = "is_friend";
    #endregion

    #region ガチャ
    public const string GACHA_LIST = "gacha_list";
    public const string GACHA_ID = "gacha_id";
    public const string GACHA_NAME = "name";
    public const string GACHA_TYPE = "gacha_type";
    public const string GACHA_COST_TYPE = "cost_type";
    public const string GACHA_COST_NUM = "cost_num";
    public const string GACHA_LOTTERY_COUNT = "lottery_count";
    public const string GACHA_BANNER_ID = "banner_id";  // mst_gacha
    public const string GACHA_GROUP_ID = "gacha_group_id";  // mst_gacha
    public const string UNIT_COUNT = "unit_count";  // gacha_data.json専用
    public const string GACHA_EFFECT_TYPE = "effect_type";  // gacha_data.json専用
    #endregion

    #region 任務通知
    public const string MISSION_LIST = "mission_list";
    public const string MISSION_ID = "mission_id";
    public const string MISSION_TYPE = "mission_type";
    /// <summary>
    /// MISSION_COUNT and MISSION_STATUS use the short keys "count" and "status" with no mission
    /// prefix.
    /// </summary>
    public const string MISSION_COUNT = "count";
    public const string MISSION_STATUS = "status";
    #endregion

    #region クエストバトル
    public const string QUEST_MODE = "mode";
    /// <summary>
    /// QUEST_EXP and QUEST_MONEY hold the same strings as PLAYER_EXP and MONEY, so the object being
    /// read decides which amount is returned.
    /// </summary>
    public const string QUEST_EXP = "exp";
    public const string QUEST_MONEY = "money";
    public const string BEFORE_LEVEL = "level_before";
    public const string AFTER_LEVEL = "level_after";
    public const string STAMINA_ADD = "stamina_add";
    public const string FRIEND_FRAME_ADD = "friend_frame_add";
    public const string REWARD_TYPE = "reward_type";
    public const string REWARD_UNIT_ID = "reward_unit_id";
    public const string REWARD_COUNT = "reward_count";
    /// <summary>
    /// "units" is also the value of ENEMY_LIST.
    /// </summary>
    public const string QUEST_GET_UNITS = "units";
    public const string NEXT_AREA_ID = "next_area_id";
    public const string NEXT_SCHOOL_ID = "next_school_id";
    public const string NEXT_QUEST_ID = "next_quest_id";
    public const string QUEST_NORMAL_BGM = "nml_bgm";
    public const string QUEST_BOSS_BGM = "boss_bgm";
    public const string QUEST_BACKGROUND1 = "quest_bg1";
    public const string QUEST_BACKGROUND2 = "quest_bg2";
    #endregion

    #region バトルパラメータ
    public const string QUEST_BATTLE_COUNT = "battle_count";
    public const string QUEST_IDENTIFIER = "identifier";

    public const string QUEST_FEVERPOINT = "fever_point";
    public const string QUEST_SPEEDCLEAR = "speed_clear";
    public const string QUEST_BATTLE_PARAM = "parameters";

    public const string BATTLE_NO = "battle_no";

    // コインスラマー
    public const string BATTLE_COINSLAMMER_TYPES = "types";
    /// <summary>
    /// "id" is shared with PRESENT_UNIT_ID, and "rate" with ENEMY_DROP_RATE.
    /// </summary>
    public const string BATTLE_COINSLAMMER_ID = "id";
    public const string BATTLE_COINSLAMMER_RATE = "rate";
    #endregion

    #region 敵データ
    public const string ENEMY_LIST = "units";
    public const string ENEMY_UNIT_ID = "unit_id";
    public const string ENEMY_POSITION = "position";
    public const string ENEMY_POSITION_X = "x";
    public const string ENEMY_POSITION_Y = "y";
    public const string ENEMY_SIZE = "size";
    /// <summary>
    /// ENEMY_ANGULAR_DRAG maps to "def", so searching data for words from the constant's name will
    /// not find this key.
    /// </summary>
    public const string ENEMY_ANGULAR_DRAG = "def";
    public const string ENEMY_HP = "hp";
    public const string ENEMY_ATTACK = "atk";
    public const string ENEMY_HEAL_COUNT = "heal_count";
    public const string ENEMY_ACTIONS = "actions";
    /// <summary>
    /// "type" is shared with PRESENT_TYPE.
    /// </summary>
    public const string ENEMY_ACTION_TYPE = "type";
    public const string ENEMY_ACTION_TURN = "turn";
    public const string ENEMY_DROP_UNITS = "drop_units";
    public const string ENEMY_DROP_UNIT_ID = "unit_id";
    public const string ENEMY_DROP_RATE = "rate";
    public const string BOSS_FLG = "is_boss";
    public const string BOSS_NAME = "boss_name";
    public const string ENEMY_SPECIAL_IDS = "special_ids";
    #endregion

    #region デッキデータ
    public const string PASSWORD = "password";
    public const string DECK_LIST = "deck_list";
    /// <summary>
    /// The deck holds three numbered unit keys plus a leader key rather than an array. Another slot
    /// would need a new constant and key.
    /// </summary>
    public const string DECK_UNIT1 = "unit1";
    public const string DECK_UNIT2 = "unit2";
    public const string DECK_UNIT3 = "unit3";
    public const string DECK_LEADER = "leader";
    #endregion

    #region ミックス情報
    public const string MIXED_RESULT_TYPE = "result_type";
    #endregion

    #region ユニット売却
    public const string UNIT_SELL_PRICE = "price";
    /// <summary>
    /// HELP_FRIEND_POINT ("help_friend_point") and FRIEND_POINT ("friend_point") are different
    /// fields.
    /// </summary>
    public const string HELP_FRIEND_POINT = "help_friend_point";
    #endregion

    #region ログインボーナス
    public const string LOGIN_BONUS_LIST = "login_bonus_list";
    public const string LOGIN_BONUS_ID = "login_bonus_id";
    public const string LOGIN_BONUS_ADD_NO = "add_no";
    #endregion

    #region シナリオ
    public const string SCENARIO = "scenario";
    public const string SCENARIO_SITUATION = "situation";
    public const string SCENARIO_SCENE = "scene";
    public const string SCENARIO_PERFORMER = "performer";
    public const string SCENARIO_WORDS = "words";
    public const string SCENARIO_PERFORMER_ID = "id";
    public const string SCENARIO_PERFORMER_NAME = "name";
    /// <summary>
    /// SCENARIO_SERIF has the same value as SCENARIO_WORDS, so either constant reads the same
    /// field. Changing only one of them splits them.
    /// </summary>
    public const string SCENARIO_SERIF = "words";
    #endregion
}

/// <summary>
/// None is -1, so default(NLHTTPError) is URL (0). A variable that is declared but never set
/// reports a URL error rather than no error.
/// </summary>
public enum NLHTTPError
{
    None = -1,
    URL = 0,
    Request = 1,
    Timeout = 2,
    Deserialize = 3,
    NullResponse = 4,           // レスポンスが空
    DataParseError = 5,         // データのパース失敗
    ResultError = 6,            // resultの値が1以外
}

/// <summary>
/// SerializeDictionary returns the same string-keyed dictionary type that DeserializeDictionary
/// accepts, so an implementer can round-trip its state through one dictionary. Values are typed as
/// object, so the reading side must cast them. Being internal, the interface is visible only inside
/// its own assembly.
/// </summary>
internal interface ISaveData
{
    Dictionary<string, object> SerializeDictionary();
    bool DeserializeDictionary(Dictionary<string, object> dic);
}
