/*
 * Runs a five-reel, four-row payline slot whose reel strips carry long runs of a mystery symbol;
 * before each spin one symbol is rolled for each reel, and every mystery cell on that reel shows
 * it. InitMachineData fills the paylines, two sets of five reel strips, the payouts and two
 * weighted rollers. PrepMachine rolls one packed number and unpacks it into mysterySymbols, which
 * SetSlotResults, DebugSetFixedSlotResults and GetSymbol read to replace mystery cells.
 * GetLineValue scores one payline and pays leading wilds apart from the line; TallyFreespinFeature
 * sets the spin award and SetNearHit flags anticipation on later reels.
 */
using UnityEngine;

public class MysteryStacksSlotMachine : SlotMachine
{
	/// <summary>
	/// Marker string that reel strip cells carry in place of a real symbol; it is set in
	/// InitMachineData and compared against in SetSlotResults, DebugSetFixedSlotResults and
	/// GetSymbol.
	/// </summary>
	protected string SYMBOL_MYSTERY;

	/// <summary>
	/// Weighted roller used on non-freespin spins; each value it returns is a packed number that
	/// PrepMachine splits into bit fields.
	/// </summary>
	protected RandomSet mysterySymbolRoller; 
	/// <summary>
	/// Maps the symbol fields unpacked in PrepMachine to symbol strings; an index of 12 or more
	/// would fall outside it.
	/// </summary>
	protected string[] mysterySymbolTable;

	/// <summary>
	/// Roller used instead of mysterySymbolRoller while spinType is FREESPIN.
	/// </summary>
	protected RandomSet mysterySymbolFreespinRoller; 

	public MysteryStacksSlotMachine() {}

	protected override void InitMachineData()
	{
		type = MachineType.MysteryStacks;
		numberOfReels = 5;
		numberOfRows = 4;
		waysPay = false; 
		hitrateAvg = 0.3754m;
		freespinSymbolsToTrigger = 3;
		freespinHitrate = 102.0m;
		freespinRTP = 0.2062m;
		minigameSymbolsToTrigger = 1;
		minigameHitrate = 85.33m;
		minigameRTP = 0.1271m;

		// Each payline gives one row index (0 to 3) per reel, left to right; GetLineValue reads
		// slotResults[reel, line[reel]] from it.
		lineStrings = new int[][] 
		{ 
			new int[]{0, 0, 0, 0, 0},
			new int[]{0, 0, 1, 0, 0},
			new int[]{3, 3, 2, 3, 3},
			new int[]{1, 1, 2, 1, 1},
			new int[]{2, 2, 1, 2, 2},
			new int[]{1, 1, 0, 1, 1},
			new int[]{2, 2, 3, 2, 2},
			new int[]{0, 0, 2, 0, 0},
			new int[]{3, 3, 1, 3, 3},
			new int[]{0, 1, 2, 1, 0},
			new int[]{3, 2, 1, 2, 3},
			new int[]{2, 1, 0, 1, 2},
			new int[]{1, 1, 1, 1, 1},
			new int[]{1, 2, 3, 2, 1},
			new int[]{0, 1, 0, 1, 0},
			new int[]{3, 2, 3, 2, 3},
			new int[]{1, 0, 1, 0, 1},
			new int[]{2, 3, 2, 3, 2},
			new int[]{1, 2, 1, 2, 1},
			new int[]{2, 1, 2, 1, 2},
			new int[]{0, 1, 1, 1, 0},
			new int[]{3, 2, 2, 2, 3},
			new int[]{1, 0, 0, 0, 1},
			new int[]{2, 3, 3, 3, 2},
			new int[]{2, 2, 2, 2, 2},
			new int[]{2, 1, 1, 1, 2},
			new int[]{1, 2, 2, 2, 1},
			new int[]{1, 2, 0, 2, 1},
			new int[]{2, 1, 3, 1, 2},
			new int[]{2, 3, 1, 3, 2},
			new int[]{1, 0, 2, 0, 1},
			new int[]{0, 0, 0, 1, 0},
			new int[]{0, 1, 0, 0, 0},
			new int[]{3, 2, 3, 3, 3},
			new int[]{3, 3, 3, 2, 3},
			new int[]{0, 1, 2, 0, 0},
			new int[]{3, 3, 3, 3, 3},
			new int[]{3, 2, 1, 3, 3},
			new int[]{0, 0, 2, 1, 0},
			new int[]{3, 3, 1, 2, 3},
			new int[]{1, 0, 1, 2, 1},
			new int[]{2, 3, 2, 1, 2},
			new int[]{1, 2, 1, 0, 1},
			new int[]{2, 1, 2, 3, 2},
			new int[]{0, 0, 1, 1, 0},
			new int[]{0, 1, 1, 0, 0},
			new int[]{3, 3, 2, 2, 3},
			new int[]{3, 2, 2, 3, 3},
			new int[]{1, 1, 2, 2, 2},
			new int[]{2, 2, 1, 1, 1},
		};		

		// Rows 0 to 4 are the normal strips and rows 5 to 9 the freespin strips; SetSlotResults
		// picks row i + currentReelData * numberOfReels, so currentReelData 1 on reel 2 uses row
		// 7.
		reelsData = new string[][] 
		{ 
			new string[] {"ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","03","02","08","03","10","05","02","bo","07","06","03","wi","04","05","01","02","03","07","02","bo","08","03","05","01","06","02","07","08","09","05","03","02","01","03","06","07","02","05","08","01","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","03","02","06","03","05","01","02","bo","07","08","03","09","05","bo","01","02","03","wi","02","07","05","03","06","07","04","02","01","bo","05","08","03","02","06","03","01"},
			new string[] {"ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","04","02","01","04","10","05","02","01","07","09","04","wi","01","05","bo","02","10","07","03","01","07","04","05","bo","01","02","07","09","03","05","04","02","01","04","10","07","02","05","01","09","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","04","02","10","04","05","09","02","bo","07","10","04","09","05","01","bo","02","04","wi","02","07","05","04","01","07","08","02","10","06","05","01","04","02","09","04","01"},
			new string[] {"ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","04","01","08","04","01","06","01","02","05","03","01","wi","02","01","08","01","03","07","01","03","08","04","01","bo","01","02","08","01","04","06","02","01","09","01","03","08","01","03","06","04","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","04","03","09","04","02","08","03","02","06","03","04","09","02","04","bo","02","03","wi","04","03","08","04","02","06","03","02","09","03","04","08","02","10","06","02","09","08"},
			new string[] {"ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","03","08","02","10","01","07","03","08","02","06","01","wi","03","07","02","bo","01","08","03","05","02","07","01","bo","03","08","02","10","01","07","03","08","02","06","01","07","03","08","02","05","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","03","07","02","04","01","08","03","bo","02","07","01","09","08","02","bo","07","01","08","03","10","07","06","01","08","03","06","02","07","01","04","03","06","02","01","10"},
			new string[] {"ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","04","06","02","03","07","01","10","04","06","02","03","wi","09","07","04","01","bo","05","02","09","06","04","07","bo","03","10","05","02","04","08","01","09","07","06","05","04","02","09","03","10","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","09","04","05","07","02","01","08","bo","04","09","05","10","07","02","bo","04","09","05","06","07","03","10","04","09","05","07","01","bo","06","09","03","08","05","01","09"},
			new string[] {"ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","03","02","08","03","10","05","02","09","07","06","03","wi","04","05","01","02","03","07","02","10","08","03","05","01","06","02","07","08","09","05","03","02","01","03","06","07","02","05","08","01","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","03","02","06","03","05","01","02","09","07","08","03","09","05","06","01","02","03","wi","02","07","05","03","06","07","04","02","01","09","05","08","03","02","06","03","01"},
			new string[] {"ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","04","02","01","04","10","05","02","01","07","09","04","wi","01","05","09","02","10","07","03","01","07","04","05","10","01","02","07","09","03","05","04","02","01","04","10","07","02","05","01","09","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","04","02","10","04","05","09","02","06","07","10","04","09","05","01","06","02","04","wi","02","07","05","04","01","07","08","02","10","06","05","01","04","02","09","04","01"},
			new string[] {"ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","04","01","08","04","01","06","01","02","05","03","01","wi","02","01","08","01","03","07","01","03","08","04","01","10","01","02","08","01","04","06","02","01","09","01","03","08","01","03","06","04","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","04","03","09","04","02","08","03","02","06","03","04","09","02","04","06","02","03","wi","04","03","08","04","02","06","03","02","09","03","04","08","02","10","06","02","09"},
			new string[] {"ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","03","08","02","10","01","07","03","08","02","06","01","wi","03","07","02","10","01","08","03","05","02","07","01","10","03","08","02","10","01","07","03","08","02","06","01","07","03","08","02","05","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","03","07","02","04","01","08","03","09","02","07","01","09","08","02","06","07","01","08","03","10","07","06","01","08","03","06","02","07","01","04","03","06","02","01","10"},
			new string[] {"ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","04","06","02","03","07","01","10","04","06","02","03","wi","09","07","04","01","10","05","02","09","06","04","07","09","03","10","05","02","04","08","01","09","07","06","05","04","02","09","03","10","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","ms","09","04","05","07","02","01","08","06","04","09","05","10","07","02","06","04","09","05","06","07","03","10","04","09","05","07","01","05","06","09","03","08","05","01","09"}
		};
		
		// Each array is indexed by matched reels minus 2, so the four entries pay 2, 3, 4 and 5 in
		// a row; for example, three "09" pay 24 times spinBetLevel.
		payoutData.Add("01", new int[] { 0, 1, 5, 11 });
		payoutData.Add("02", new int[] { 0, 2, 7, 12 });
		payoutData.Add("03", new int[] { 0, 3, 8, 13 });
		payoutData.Add("04", new int[] { 0, 4, 9, 14 });
		payoutData.Add("05", new int[] { 0, 5, 10, 15 });
		payoutData.Add("06", new int[] { 0, 6, 13, 20 });
		payoutData.Add("07", new int[] { 0, 7, 14, 25 });
		payoutData.Add("08", new int[] { 0, 8, 15, 30 });
		payoutData.Add("09", new int[] { 4, 10, 24, 40 });
		payoutData.Add("10", new int[] { 5, 12, 25, 50 });
		// GetLineValue looks up this table under SlotMachine.SYMBOL_WILD for separate wild
		// payouts, so that key must be present here.
		payoutData.Add("wi", new int[] { 10, 50, 250, 1000 });
		// Entries of all zero mean this symbol never yields line value even when it is matched.
		payoutData.Add("bo", new int[] { 0, 0, 0, 0 });
		
		stairwayData = new int[][]
		{
			new int[]{ 1, 2, 3, 5 },
			new int[]{ 0, 2, 4, 5 },
			new int[]{ 0, 3, 5, 7 },
			new int[]{ 0, 0, 4, 5 },
			new int[]{ 0, 0, 0, 12 },
			new int[]{ 0, 0, 0, 25 },
		};

		SYMBOL_MYSTERY = "ms";

		// Starts every reel with "01" so that mysterySymbols holds a value before the first
		// PrepMachine overwrites it.
		mysterySymbols = new string[numberOfReels];
		for (int i = 0; i < numberOfReels; i++)
		{
			mysterySymbols[i] = "01";
		}

		mysterySymbolRoller = new RandomSet();
		mysterySymbolRoller.replacement = true;

		// The loop below pairs weighitng[i] with hitrates[i] by index, so hitrates must be at
		// least as long as weighitng.
		int[] weighitng = {81,82,83,84,85,86,87,88,89,90,91,130,131,132,133,134,135,136,137,138,139,146,147,148,149,150,151,152,153,154,155,162,163,164,165,166,167,168,169,170,171,178,179,180,181,182,183,184,185,186,187,194,195,196,197,198,199,200,201,202,203,257,259,260,261,262,263,264,265,266,267,273,275,276,277,278,279,280,281,282,283,289,291,292,293,294,295,296,297,298,299,305,307,308,309,310,311,312,313,314,315,321,323,324,325,326,327,328,329,330,331,385,386,388,389,390,391,392,393,394,395,401,402,404,405,406,407,408,409,410,411,417,418,420,421,422,423,424,425,426,427,433,434,436,437,438,439,440,441,442,443,449,450,452,453,454,455,456,457,458,459,513,514,515,517,518,519,520,521,522,523,529,530,531,533,534,535,536,537,538,539,545,546,547,549,550,551,552,553,554,555,561,562,563,565,566,567,568,569,570,571,577,578,579,581,582,583,584,585,586,587,641,642,643,644,646,647,648,649,650,651,657,658,659,660,662,663,664,665,666,667,673,674,675,676,678,679,680,681,682,683,689,690,691,692,694,695,696,697,698,699,705,706,707,708,710,711,712,713,714,715,769,770,771,772,773,775,776,777,778,779,785,786,787,788,789,791,792,793,794,795,801,802,803,804,805,807,808,809,810,811,817,818,819,820,821,823,824,825,826,827,833,834,835,836,837,839,840,841,842,843,897,898,899,900,901,902,904,905,906,907,913,914,915,916,917,918,920,921,922,923,929,930,931,932,933,934,936,937,938,939,945,946,947,948,949,950,952,953,954,955,961,962,963,964,965,966,968,969,970,971,1025,1026,1027,1028,1029,1030,1031,1033,1034,1035,1041,1042,1043,1044,1045,1046,1047,1049,1050,1051,1057,1058,1059,1060,1061,1062,1063,1065,1066,1067,1073,1074,1075,1076,1077,1078,1079,1081,1082,1083,1089,1090,1091,1092,1093,1094,1095,1097,1098,1099,1153,1154,1155,1156,1157,1158,1159,1160,1162,1163,1169,1170,1171,1172,1173,1174,1175,1176,1178,1179,1185,1186,1187,1188,1189,1190,1191,1192,1194,1195,1201,1202,1203,1204,1205,1206,1207,1208,1210,1211,1217,1218,1219,1220,1221,1222,1223,1224,1226,1227,1281,1282,1283,1284,1285,1286,1287,1288,1289,1291,1297,1298,1299,1300,1301,1302,1303,1304,1305,1307,1313,1314,1315,1316,1317,1318,1319,1320,1321,1323,1329,1330,1331,1332,1333,1334,1335,1336,1337,1339,1345,1346,1347,1348,1349,1350,1351,1352,1353,1355,1409,1410,1411,1412,1413,1414,1415,1416,1417,1418,1425,1426,1427,1428,1429,1430,1431,1432,1433,1434,1441,1442,1443,1444,1445,1446,1447,1448,1449,1450,1457,1458,1459,1460,1461,1462,1463,1464,1465,1466,1473,1474,1475,1476,1477,1478,1479,1480,1481,1482};
		int[] hitrates = {28,24,24,23,23,21,20,19,17,17,14,72,67,161,80,85,66,65,80,89,18,75,170,67,81,169,62,130,50,46,18,76,73,70,194,86,143,53,24,23,17,39,34,32,30,28,25,23,20,19,15,27,26,25,25,23,22,21,18,18,14,111,66,155,79,84,65,64,79,87,18,94,160,66,79,159,61,124,49,45,17,86,72,69,179,83,135,53,24,23,17,56,34,32,30,28,25,23,20,19,15,34,26,25,25,23,22,21,18,18,14,115,72,164,81,86,67,65,81,89,18,91,72,65,77,151,60,119,49,45,17,88,75,70,193,86,142,53,24,23,17,57,39,32,30,28,25,23,20,19,15,34,27,25,25,23,22,21,18,18,14,106,69,65,76,81,64,63,76,84,17,96,75,169,80,168,62,129,50,46,17,88,75,73,192,85,141,53,24,23,17,57,39,34,30,28,25,23,20,19,15,34,27,26,25,23,22,21,18,18,14,115,72,68,165,86,67,66,81,90,17,97,76,172,68,171,62,131,50,46,17,85,73,71,68,83,133,52,24,23,17,57,39,34,32,28,25,23,20,19,15,34,27,26,25,23,22,21,18,18,14,116,73,68,165,81,67,66,81,90,17,95,74,163,67,79,61,126,50,45,17,89,76,74,71,197,144,54,24,23,17,57,39,34,32,30,25,23,20,19,15,34,27,26,25,25,22,21,18,18,14,114,72,68,163,80,86,65,80,89,17,97,75,170,67,81,169,130,50,46,17,85,73,71,68,174,82,52,24,23,16,57,39,34,32,30,28,23,20,19,15,34,27,26,25,25,23,21,18,18,14,114,72,67,161,80,85,66,80,89,17,91,72,152,65,77,152,60,49,45,16,88,76,73,70,194,86,143,24,23,16,57,39,34,32,30,28,25,20,19,15,34,27,26,25,25,23,22,18,18,14,71,54,52,84,58,61,52,51,62,16,78,64,114,59,68,113,55,96,42,16,88,75,73,70,194,86,143,53,23,16,57,39,34,32,30,28,25,23,19,15,34,27,26,25,25,23,22,21,18,14,66,52,50,77,55,57,49,49,55,16,79,65,118,59,69,117,56,98,46,16,89,76,74,70,195,86,143,53,24,16,57,39,34,32,30,28,25,23,20,15,34,27,26,25,25,23,22,21,18,14,25,23,22,22,22,21,19,19,17,17,26,23,23,23,22,21,20,19,17,17,27,24,23,23,23,21,20,19,17,17,27,24,24,23,23,21,20,19,17,17,28,24,24,23,23,21,20,19,17,17};
		for (int i = 0; i < weighitng.Length; i++)
		{
			mysterySymbolRoller.add(weighitng[i], hitrates[i]);
		}

		// Index 0 is never produced by a symbol field that the freespin roller yields; indices 1
		// to 10 give the numbered symbols and 11 gives the wild.
		mysterySymbolTable = new[] { "", "01", "02", "03", "04", "05", "06", "07", "08", "09", "10", SlotMachine.SYMBOL_WILD };
		
		mysterySymbolFreespinRoller = new RandomSet();
		mysterySymbolFreespinRoller.replacement = true;
		
		// Under PrepMachine's bit layout, the values 81 to 91 all carry 5 in the reel field, which
		// matches no reel, so every reel gets the same symbol, from table entries 1 to 11.
		weighitng = new int[] {81,82,83,84,85,86,87,88,89,90,91};
		// The final value, which gives the wild, is weighted 1 against 10 for each numbered
		// symbol.
		hitrates = new int[] { 10,10,10,10,10,10,10,10,10,10,1 };
		for (int i = 0; i < weighitng.Length; i++)
		{
		 	mysterySymbolFreespinRoller.add(weighitng[i], hitrates[i]);
		}

		freespinSymbolInfo = "Trigger Freespins\n* 3/4/5 symbols trigger 7/15/25 spins";
		minigameSymbolInfo = "no secondary feature";
	}

	// contains the 5 symbols that appear as "ms" for each reel
	public string[] mysterySymbols
	{
		// Written once per spin in PrepMachine; the setter is protected, so outside code can read
		// the per-reel symbols but not replace them.
		get; protected set;
	}
	
	protected override void PrepMachine()
	{		
		// Runs the base preparation first so that the freespin strip choice below is not
		// overwritten before SetSlotResults reads currentReelData.
		base.PrepMachine();

		if (spinType == SpinType.FREESPIN)
		{
			// Selects the second block of five reel strips for freespins.
			currentReelData = 1;
		}

		// One roll decides every reel's replacement symbol for this spin, so all mystery stacks on
		// a reel show the same symbol.
		int spinsResult = (spinType == SpinType.FREESPIN) ? mysterySymbolFreespinRoller.roll(false) : mysterySymbolRoller.roll(false);

		// the spin results tells which is the puzzle symbol and on which reel to appear
		string puzzleSymbol = mysterySymbolTable[spinsResult & 15]; // & 15 is equivalent to " mod 16"
		// Bits 4 to 6 give a reel index from 0 to 7; indexes 5 to 7 match no reel, so in that case
		// every reel receives the puzzle symbol.
		int puzzleReelIndex = (spinsResult >> 4) & 7;
		// The remaining high bits index the table directly; for example, 1*128 + 2*16 + 3 = 163
		// gives puzzle symbol "03", reel index 2 and mystery symbol "01".
		string mysterySymbol = mysterySymbolTable[spinsResult >> 7];
		
		for (int i = 0; i < numberOfReels; i++) 
		{ 			
			// Exactly one reel, or none when the index is 5 or more, differs from the rest.
			mysterySymbols[i] = (i == puzzleReelIndex) ? mysterySymbol : puzzleSymbol;
		}		
	}

	protected override void SetSlotResults()
	{
		// Resets all counters, since they are incremented below once per matching cell.
		numRubySymbols = numWildSymbols = numMinigameSymbols = numFreespinSymbols = numScatterSymbols = 0;
		for (int i = 0; i < numberOfReels; i++) 
		{ 
			// currentReelData picks the strip block; see reelsData for the row arithmetic.
			string[] currentReel = reelsData [i + (currentReelData * numberOfReels)];
			stops[i] = RandomSet.singleInRange(0, currentReel.Length-1);

			for (int j = 0; j < numberOfRows; j++)
			{
				// The modulo wraps the window past the strip's end; a stop on the last cell of a
				// 150-cell strip shows cells 149, 0, 1 and 2.
				slotResults[i,j] = currentReel[(j+stops[i]) % currentReel.Length];
				if (slotResults[i,j] == SYMBOL_MYSTERY)
				{
					// The swap happens before the counts below, so a mystery cell that turns into
					// the wild is counted in numWildSymbols.
					slotResults[i,j] = mysterySymbols[i];
				}

				if (slotResults[i,j] == SlotMachine.SYMBOL_SCATTER)
				{
					numScatterSymbols++;
				}
				
				if (slotResults[i,j] == SlotMachine.SYMBOL_FREESPIN)
				{
					numFreespinSymbols++;
				}
				
				if (slotResults[i,j] == SlotMachine.SYMBOL_MINIGAME)
				{
					numMinigameSymbols++;
				}
				
				if (slotResults[i,j] == SlotMachine.SYMBOL_WILD)
				{
					numWildSymbols++;
				}

				if (slotResults[i,j] == SlotMachine.SYMBOL_XP)
				{
					numRubySymbols++;
				}
				
				// Clears the per-cell flags of the previous spin; GetLineValue and SetNearHit set
				// them again afterwards.
				slotWinningSymbols[i,j] = false;
				scatterWinningSymbols[i,j] = false;
				excitedSymbols[i,j] = false;
			}
			
			// Every reel starts from the normal effect; SetNearHit may raise later reels to
			// anticipation.
			reelSpinEffects[i] = ReelSpinEffect.NORMAL;
		}
	}
	
	public override void DebugSetFixedSlotResults(string[] desiredResults)
	{
		// Lets the base class place the requested symbols, then converts any mystery markers using
		// the mysterySymbols left by the most recent PrepMachine.
		base.DebugSetFixedSlotResults(desiredResults);
		// replace puzzle symbols with actual symbol 
		for (int i = 0; i < numberOfReels; i++) 
		{
			for (int j = 0; j < numberOfRows; j++)
			{
				if (slotResults[i,j] == SYMBOL_MYSTERY)
				{
					slotResults[i,j] = mysterySymbols[i];
				}
			}
		}
	}

	/// <summary>
	/// Scores one payline from slotResults, fills winningSymbols with the row of each winning reel
	/// or -1, and marks slotWinningSymbols; the return is the larger of the line win and the
	/// leading-wild win, not their sum.
	/// </summary>
	protected override decimal GetLineValue(int[] line, int[] winningSymbols)
	{
		decimal lineValue = 0.0m;
		string lineSymbol = slotResults[0,line[0]];
		for (int i = 0; i < numberOfReels; i++) // initialize to -1s
		{
			// Reels past the matched run keep -1, so callers can tell how far the win reached.
			winningSymbols[i] = -1;
		}

		// A line whose first cell is neither a line symbol nor a wild pays nothing, and the
		// winning-symbol markers stay -1.
		if (!IsLineSymbol(lineSymbol) && !IsWild(lineSymbol))
		{
			return 0.0m;
		}
		
		int numberMatched = 1;

		// keep track of the wild in the set
		int numWilds = 0; 
		
		if (IsWild(lineSymbol))
		{
			// A leading wild stands as the line symbol until the first non-wild replaces it below.
			lineSymbol = SlotMachine.SYMBOL_WILD; 
			numWilds ++;
		} 
		
		for (; numberMatched < numberOfReels; numberMatched++)
		{
			string thisSymbol = slotResults[numberMatched,line[numberMatched]];

			if (!IsLineSymbol(thisSymbol) && !IsWild(thisSymbol))
			{
				break;
			}
			else if (IsWild(thisSymbol))
			{
				// Counts only an unbroken run of wilds from reel 0; in W W 05 W, numWilds stops at
				// 2 because the third reel is not wild.
				if (numWilds == numberMatched) // still only wilds on the line, we start counting wilds
				{
					numWilds++;	
				}
			}
			else if (thisSymbol == lineSymbol || IsWild(lineSymbol)) // set only tracked for non-wilds
			{
				// The first non-wild after leading wilds sets the symbol that later reels must
				// match; wilds after that point are counted as matches but leave it unchanged.
				lineSymbol = thisSymbol; 
			}
			else
			{
				break; // break on non-matching symbols
			}
		}

		decimal wildValue = 0.0m;
		if (numWilds > 1) // wilds pay independent from the rest of the line
		{
			// With W W 05 05 03, numWilds is 2 and the wild pay is entry 0, 10 times spinBetLevel,
			// while the line "05" with 4 matched pays 10 times spinBetLevel too.
			wildValue = payoutData[SlotMachine.SYMBOL_WILD][numWilds - 2] * spinBetLevel;
		}

		if (numberMatched > 1)
		{
			// When every cell is wild, lineSymbol is still SlotMachine.SYMBOL_WILD, so both values
			// come from the wild payouts.
			lineValue = payoutData[lineSymbol][numberMatched - 2] * spinBetLevel;
		}

		// keep the bigger of the winnings, line or wilds
		// the count of matched reels is adjusted accordingly
		if (wildValue > lineValue)
		{
			lineValue = wildValue;
			numberMatched = numWilds;
		}

		if (lineValue + wildValue > 0.0m)
		{
				// Marks the first numberMatched reels along the line, which after a swap is the
				// wild run only.
				for (int x = 0; x < numberMatched; x++)
				{
					slotWinningSymbols[x, line[x]] = true;
					winningSymbols[x] = line[x];
				}
			
				if (numberMatched == numberOfReels)
				{ 	for (int i = 0; i < lineStrings.Length; i++)
					{
						// This is reference equality on arrays, so a full line is recorded only
						// when the caller passes the same array object that lineStrings holds; its
						// index goes into fullWinningLines.
						if (lineStrings[i] == line)
						{
							fullWinningLines.Add(i);
						}
					}
				}
	}
		
		return lineValue;
	}

	protected override void TallyFreespinFeature()
	{
		// The base decides whether the feature is triggered; this override only sets how many
		// spins it grants.
		base.TallyFreespinFeature();
		
		if (freespinFeatureTriggered)
		{
			// Three symbols, or any count other than 4 and 5, including more than five on this
			// 20-cell grid, grant 7 spins.
			freespinsGained = 7;
			
			if (numFreespinSymbols == 4)
			{
				freespinsGained = 15;
			}
			
			if (numFreespinSymbols == 5)
			{
				freespinsGained = 25;
			}
		}	
	}
	
	protected override void SetNearHit()
	{
		// Counts freespin symbols on the reels scanned so far; the anticipation check runs before
		// the current reel is counted, so it reflects earlier reels only.
		int numMatchingSymbols = 0;
		for (int i = 0; i < numberOfReels; i++)
		{ 
			if (numMatchingSymbols >= 2)
			{
				// With freespin symbols on reels 0 and 1, reels 2, 3 and 4 all get anticipation.
				reelSpinEffects[i] = ReelSpinEffect.ANTICIPATE_WHEN_REACHED;
			}
			
			for (int j = 0; j < numberOfRows; j++)
			{				
				if (slotResults[i,j] == SlotMachine.SYMBOL_FREESPIN)
				{
					// Every freespin symbol on a scanned reel is flagged, whether or not the
					// feature is reached.
					excitedSymbols[i,j] = true;
					numMatchingSymbols++;
				}
			}
			
			// Stops once the count falls too far behind the reel index; with none on reels 0 to 2
			// the loop ends at reel 2, because 0 < 1, and later reels are neither flagged nor
			// checked.
			if (numMatchingSymbols < i-1)
			{
				return;
			}
		}
	}

	public override string GetSymbol(int reel, int row)
	{
			// The base may return the raw strip marker, so a mystery cell is translated here to
			// the current symbol of its reel, matching what SetSlotResults placed in slotResults.
			string symbol = base.GetSymbol(reel, row);
			if (symbol == SYMBOL_MYSTERY)
				return mysterySymbols[reel];
			return symbol;
	}
}
