/*
 * Builds a Unity terrain from map textures loaded from Resources. Texture _0 gives the shape: a
 * height field is grown outward from its red start pixel and then smoothed. Texture _1 decides
 * trees, bushes, sky areas, river and grass, and texture _2 marks stones. GenerateTerrain fixes
 * the order: heights, then CreateObjectMap, which reads GetHeight to place trees and stones before
 * painting ground and detail layers, then assignment to the terrain. The Generator keeps the color
 * maps and TerrainCreateData so that GetHeight, GettextMapInfo and GetTerrainTextureInfo can
 * answer queries afterwards, and DestroyObj removes the spawned stones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Holds the pixel size of the source map and its height field, which is indexed [row, column],
/// that is [y, x], the order SetHeights expects.
/// </summary>
public class TerrainCreateData {        //터레인을 만드는 데이터
    public int sizex;                  //터레인의 x길이
    public int sizey;                  //터레인의 y길이
    public float[,] heightMap;         //높이정보들이 들어간 맵
    public float Maxheight = float.MinValue;        //높이 최대값 저장
    public float Baseheight = 1;                    //높이 최소값 저장
    public TerrainData tData = new TerrainData();   //터레인데이터

    public TerrainCreateData(int x, int y) {
        // Cells start at -1, but GenerateTerrain replaces the whole array through createHeightMap
        // before SetHeights, so these values do not reach the terrain on that path.
        heightMap = new float[y, x];
        for (int i = 0; i < y; i++) {
            for (int j = 0; j < x; j++) {
                heightMap[i, j] = -1;
            }
        }
        sizex = x;
        sizey = y;
    }
}

//각 텍스쳐 별 RGB값입니다.
public class MapColor {  //Color Values
    /// <summary>
    /// Channels are written in 0 to 255 and divided by 255 into Unity's 0 to 1 range (160 becomes
    /// about 0.627); map pixels are compared against these with ==, so textures must carry these
    /// exact colors to match.
    /// </summary>
    public static Color c_Open = new Vector4(255f, 225f, 160f, 255f) / 255f;          //신전 바닥 / 완전히 열린 전체 터레인
    public static Color c_BHgreen = new Vector4(80f, 184f, 8f, 255f) / 255f;          //신전 풀
    public static Color c_Bgreen = new Vector4(216f, 255f, 192f, 255f) / 255f;        //신전 나무
    public static Color c_brown = new Vector4(128f, 80f, 16f, 255f) / 255f;           //돌
    public static Color c_black = new Vector4(0f, 0f, 0f, 255f) / 255f;               //하늘
    public static Color c_lightblue = new Vector4(160f, 200f, 224f, 255f) / 255f;     //강
}

public class Generator : MonoBehaviour {
    private Terrain targetTerrain;          //이 터레인 설정코드가 적용될 터레인
    public TerrainCreateData data;          //터레인에 들어갈 정보
        

    public bool LowPolyMode;                //터레인을 Low Poly 로 만들지의 여부

    /// <summary>
    /// Pixel colors of map texture _2; only checked for stone placement.
    /// </summary>
    private Color[,] TexcolorVerMap;        //텍스쳐 색 2번
    /// <summary>
    /// Pixel colors of map texture _1; drives trees, sky exclusion, river, grass and
    /// GetTerrainTextureInfo.
    /// </summary>
    private Color[,] TexcolorMap;           //텍스쳐 색 1번

    /// <summary>
    /// Stones created by CreateObjectMap; DestroyObj destroys each entry.
    /// </summary>
    public List<GameObject> MapGameObj = new List<GameObject>();   //터레인에 생성된 게임오브젝트들을 저장하는 리스트


    //------------------------
    public static float scale = 2.0f;
    //------------------------


    //------------------------
    private bool[] istreeobjLoad = new bool[10]; //트리객체를 불러온 여부
    /// <summary>
    /// One cached TreeInstance per prototype index, overwritten by each GetTreeInstance call;
    /// because TreeInstance is a struct, the list receives a copy each time.
    /// </summary>
    private TreeInstance[] treeobj = new TreeInstance[10]; // 불러온 트리객체들
    private int istreeload = -1;
    //------------------------

    //생성자-----------
    public Generator(Terrain target, int terrainid) {
        // Stored before generation because GenerateTerrain ends by assigning the built data to
        // this terrain.
        targetTerrain = target;
        GenerateTerrain(terrainid);
    }
    //-----------------

    public void GenerateTerrain(int MapNo) {         //MapNo는 터레인맵 번호입니다. 

        // The width and height of this texture set the size of every later array, including the _1
        // and _2 color maps.
        Texture2D m = Resources.Load("Textures/Maps/m_" + MapNo + "_0") as Texture2D;   //높이맵 텍스쳐를 불러옴

        Color[,] tColor = new Color[m.height, m.width];

        copyColorMap(ref tColor, ref m);

        data = new TerrainCreateData(m.width, m.height);

        int x = 0, y = 0;

        // If no red pixel is found, x and y stay 0 and growth starts at the bottom-left corner.
        getRedPoint(ref x, ref y, tColor);      //맵의 첫출발지를 받아옴

        createHeightMap(ref data, tColor, x, y);    //높이맵 생성

        // Dividing by scale 2 makes a 258-pixel map 129 world units across; the height span is 127
        // units.
        data.tData.size = new Vector3(data.sizex / scale, 127, data.sizey / scale);

        // Integer division gives 513 / 4 = 128, plus 1 = 129, keeping the power-of-two-plus-one
        // size Unity heightmaps use.
        data.tData.heightmapResolution = 513 / 4 + 1;       //맵의 기본해상도를 4구간을 나눠 129x129
        data.tData.SetHeights(0, 0, data.heightMap);

        data.tData.baseMapResolution = 128;
        data.tData.alphamapResolution = (128);

        // Runs after SetHeights because trees and stones take their heights from data.heightMap
        // through GetHeight.
        CreateObjectMap(ref data, MapNo);       //텍스쳐 생성

        // The renderer and the collider get the same TerrainData, so collisions follow what is
        // drawn.
        targetTerrain.terrainData = data.tData;               //텍스쳐 입히기
        targetTerrain.GetComponent<TerrainCollider>().terrainData = data.tData;
    }

    //텍스쳐 생성(무슨텍스쳐가 어디에 배치될지 결정함)
    void CreateObjectMap(ref TerrainCreateData data, int MapNo) {
        // copyColorMap fills up to the loaded texture's own size, so _1 and _2 must not be larger
        // than _0.
        TexcolorMap = new Color[data.sizey, data.sizex];                            //타입 1
        createColorMap(ref TexcolorMap, "Textures/Maps/m_" + MapNo + "_1");

        TexcolorVerMap = new Color[data.sizey, data.sizex];                         //타입2
        createColorMap(ref TexcolorVerMap, "Textures/Maps/m_" + MapNo + "_2");



        // Prototypes come first because each tree's prototypeIndex (0 tree, 1 bush) points into
        // this array.
        setTreeTexture(ref data.tData);

        List<TreeInstance> Lstinst = new List<TreeInstance>(0);                  //이제 나무들을 배치해보자
        for (int i = 0; i < data.sizey; i++) {
            for (int j = 0; j < data.sizex; j++) {
                // A cell is skipped when it, the cell above or the cell to its left is black,
                // which keeps plants off sky areas and their border.
                if (TexcolorMap[i, j] == MapColor.c_black) continue;
                if (i > 0 && TexcolorMap[i - 1, j] == MapColor.c_black) continue;
                if (j > 0 && TexcolorMap[i, j - 1] == MapColor.c_black) continue;                               //하늘이면(맵타입1번 있는곳)에는 배치해주지 않음

                // Each non-open cell makes 13 draws at 0.008, about 0.1 trees on average (13 ×
                // 0.008 = 0.104); open cells keep threshold 0 and get none.
                float threshold = 0;                                                                            //확률 연산
                if (TexcolorMap[i, j] != MapColor.c_Open) {
                    threshold = 0.008f;
                }
                for (int k = 0; k < 13; k++) {
                    if (UnityEngine.Random.value < threshold) {
                        SetTreeInstanceToList(ref Lstinst, i, j, 0);          //오픈되지 않는곳의 나무
                    }
                }

                // Only c_Bgreen cells get bushes: 8 draws at 0.03, about 0.24 per cell.
                threshold = 0;
                if (TexcolorMap[i, j] == MapColor.c_Bgreen) {
                    threshold = 0.03f;
                }
                for (int k = 0; k < 8; k++) {
                    if (UnityEngine.Random.value < threshold) {
                        SetTreeInstanceToList(ref Lstinst, i, j, 1);          //신전 나무 자리의 수풀
                    }
                }



                if (TexcolorVerMap[i, j] == MapColor.c_brown) {          // 돌 받아오기 -> 게임오브젝트
                    // The normalized height minus one heightmap step (1/129), times 128 for world
                    // y, sinks the stone slightly; x and z are column and row times GameMgr.tzoom.
                    float h = GetHeight(j, i) - 1.0f / data.tData.heightmapResolution;
                    GameObject stone = Instantiate(Resources.Load("Prefabs/TerrainObj/stone01") as GameObject,
                        new Vector3(j * GameMgr.tzoom, h * 128, i * GameMgr.tzoom), Quaternion.identity);      //조금 아래에 배치 (x,z,y)
                    MapGameObj.Add(stone);          //리스트에 저장
                }
            }
        }
        // Assigned once after both loops, so the terrain receives every tree in one array.
        data.tData.treeInstances = Lstinst.ToArray();           //다 채운 리스트로 나무 지정


        //생성될 땅의 재질을 미리배치함
        setGroundTexture(ref data.tData);
        //진짜 텍스쳐를 바닥이 삽입
        float[,,] splatmap = new float[data.sizey, data.sizex, 4];
        // Each cell gets weight 1 on exactly one layer: layer 3 for black cells and cells just
        // below black, 2 for river, 0 otherwise. Unlike the tree pass, the left neighbour is not
        // checked.
        for (int i = 0; i < data.sizey; i++) {
            for (int j = 0; j < data.sizex; j++) {

                if (TexcolorMap[i, j] == MapColor.c_black) {
                    splatmap[i, j, 3] = 1;
                    continue;
                }

                if (i > 0 && TexcolorMap[i - 1, j] == MapColor.c_black) {
                    splatmap[i, j, 3] = 1;
                    continue;
                }
                if (TexcolorMap[i, j] == MapColor.c_lightblue) {                                        //강인경우
                    splatmap[i, j, 2] = 1;
                    continue;
                }
                splatmap[i, j, 0] = 1;
            }
            data.tData.SetAlphamaps(0, 0, splatmap);    //땅의 재질을 시정
        }

        // Detail prototypes must exist before SetGrassOnTerrain writes layers 0 to 4 that refer to
        // them.
        setGrassTexture(ref data.tData);
        SetGrassOnTerrain(ref data, ref TexcolorMap);   //잔디를 배치
    }

    //받은 인덱스값을 통해서 나무인스턴스를 리스트에 저장한다.
    void SetTreeInstanceToList(ref List<TreeInstance> newTrees, int i, int j, int treeid) {
        // A random offset in [-0.005, 0.0003] on top of the one-step sink places most trees a
        // little lower than the ground value.
        float h = GetHeight(j, i) - 1.0f / data.tData.heightmapResolution + UnityEngine.Random.Range(-0.005f, 0.0003f);


        //생겨날 랜덤위치
        float Lx = j + UnityEngine.Random.Range(0f, 1f);
        // A random offset inside the cell keeps several trees drawn for one cell from landing on
        // the same point.
        float Ly = i + UnityEngine.Random.Range(0f, 1f);

        // Dividing by the heightmap size gives 0 to 1 terrain coordinates; for example, column
        // 64.5 / 129 = 0.5.
        float x = Lx / data.tData.heightmapWidth;
        float y = Ly / data.tData.heightmapHeight;
        // GameMgr.EvalTree receives the position back in heightmap units, row first; when it
        // returns true the tree is dropped before any clamping.
        if(GameMgr.instance.EvalTree(y * data.tData.heightmapHeight, x * data.tData.heightmapWidth)) {
            return;
        }

        //예외처리
        if (x < 0.8 / data.tData.heightmapWidth) {
            x = 0.8f / data.tData.heightmapWidth;
        }
        if (y < 0.8 / data.tData.heightmapHeight) {
            y = 0.8f / data.tData.heightmapHeight;
        }
        if (x > (data.sizex - 0.8f) / data.tData.heightmapWidth) {       //맵의 끝 x값을 벗어나면
            x = (data.sizex - 0.8f) / data.tData.heightmapWidth;
        }
        if (y > (data.sizey - 0.8f) / data.tData.heightmapHeight) {    //맵의 끝 y값을 벗어나면
            y = (data.sizey - 0.8f) / data.tData.heightmapHeight;
        }

        // GetTreeInstance fills the cached struct for this prototype, and Add stores its copy.
        newTrees.Add(GetTreeInstance(x, y, h, treeid));       //리스트에 나무 저장

        return;
    }

    //텍스쳐를 누가 배치될지를 저장해줄 color에 저장
    void createColorMap(ref Color[,] map, string path) {
        // The map array must be at least as large as the texture at path, since every pixel is
        // copied into it.
        Texture2D m2 = Resources.Load(path) as Texture2D;
        copyColorMap(ref map, ref m2);
    }

    // 잔디 배치
    void SetGrassOnTerrain(ref TerrainCreateData data, ref Color[,] TexcolorMap) {
        // The detail grid has 2 × 2 cells per map cell, so i / multi and j / multi map back to the
        // color map. Both sides use sizex, making the grid square, and 16 is the resolution per
        // patch.
        int multi = 2;  //2배수
        int detailResolution = data.sizex * multi;
        data.tData.SetDetailResolution(detailResolution, 16);

        // Each entry is a detail density for one grid cell; zero means nothing is drawn there.
        int[,] GrassMap = new int[detailResolution, detailResolution];      //초기화


        //1번째 부시
        for (int i = 0; i < detailResolution; i++) {
            for (int j = 0; j < detailResolution; j++) {
                // Same sky exclusion as the tree pass, but neighbours are checked only from index
                // 2, because at index 1, (i - 1) / 2 and i / 2 are the same cell.
                if (TexcolorMap[i / multi, j / multi] == MapColor.c_black) continue; //검정색
                if (i > 1 && TexcolorMap[(i - 1) / multi, j / multi] == MapColor.c_black) continue;
                if (j > 1 && TexcolorMap[(i) / multi, (j - 1) / multi] == MapColor.c_black) continue;//검정이면 제외

                // c_BHgreen cells are left for the stone detail on layer 3.
                if (TexcolorMap[i / multi, j / multi] == MapColor.c_BHgreen) continue;           //돌산에서는 제외 
                // Density 2 survives with a 25% chance, since 75% of draws reset it to 0.
                GrassMap[i, j] = 2;
                if (UnityEngine.Random.Range(0f, 1f) < 0.75f) {
                    GrassMap[i, j] = 0;
                }
            }
        }
        //1번째 부시의 정보를 넣음
        data.tData.SetDetailLayer(0, 0, 0, GrassMap);


        //잔디의 정보를 넣음
        for (int i = 0; i < detailResolution; i++) {
            for (int j = 0; j < detailResolution; j++) {
                // Layer 1 reuses layer 0's surviving cells with density raised by one to 3, so
                // clover appears exactly where the first bush does.
                if (GrassMap[i, j] > 0) {
                    GrassMap[i, j]++;
                }
                if (TexcolorMap[i / multi, j / multi] == MapColor.c_BHgreen) continue;           //돌산에서는 제외
            }
        }

        //2번째 부시를 넣음
        data.tData.SetDetailLayer(0, 0, 1, GrassMap);

        // A fresh zeroed array keeps layers 0 and 1 from carrying into layer 2, where density 3
        // survives in 10% of cells.
        GrassMap = new int[detailResolution, detailResolution]; //맵 초기화
                                                                //3번째 잔디를 넣음
        for (int i = 0; i < detailResolution; i++) {
            for (int j = 0; j < detailResolution; j++) {
                if (TexcolorMap[i / multi, j / multi] == MapColor.c_black) continue; //검정색
                if (i > 1 && TexcolorMap[(i - 1) / multi, j / multi] == MapColor.c_black) continue;
                if (j > 1 && TexcolorMap[(i) / multi, (j - 1) / multi] == MapColor.c_black) continue;//검정이면 제외



                if (TexcolorMap[i / multi, j / multi] == MapColor.c_BHgreen) continue;           //돌산에서는 제외 
                GrassMap[i, j] = 3;
                if (UnityEngine.Random.Range(0f, 1f) < 0.9f) {
                    GrassMap[i, j] = 0;
                }
            }
        }
        //3번째 잔디정보를 넣음
        data.tData.SetDetailLayer(0, 0, 2, GrassMap);


        //4번째 돌
        GrassMap = new int[detailResolution, detailResolution]; //맵 초기화

        for (int i = 0; i < detailResolution; i++) {
            for (int j = 0; j < detailResolution; j++) {
                // Every c_BHgreen cell gets density 1, with no random draw and no sky check.
                if (TexcolorMap[i / multi, j / multi] == MapColor.c_BHgreen) {           //돌산에서만
                    GrassMap[i, j] = 1;
                }
            }
        }
        //4번째 돌의 정보를 넣음
        data.tData.SetDetailLayer(0, 0, 3, GrassMap);

        // Cleared again; layer 4 uses density 4 with a 5% survival chance.
        GrassMap = new int[detailResolution, detailResolution];
        //4번쨰 잔디를 넣음
        for (int i = 0; i < detailResolution; i++) {
            for (int j = 0; j < detailResolution; j++) {
                if (TexcolorMap[i / multi, j / multi] == MapColor.c_black) continue; //검정색
                if (i > 1 && TexcolorMap[(i - 1) / multi, j / multi] == MapColor.c_black) continue;
                if (j > 1 && TexcolorMap[(i) / multi, (j - 1) / multi] == MapColor.c_black) continue;//검정이면 제외

                if (TexcolorMap[i / multi, j / multi] == MapColor.c_BHgreen) continue;           //돌산에서는 제외 
                GrassMap[i, j] = 4;
                if (UnityEngine.Random.Range(0f, 1f) < 0.95f) {
                    GrassMap[i, j] = 0;
                }
            }
        }
        //4번째 잔디의 정보를 넣음
        data.tData.SetDetailLayer(0, 0, 4, GrassMap);

    }



    // 나무 프리팹
    void setTreeTexture(ref TerrainData tData) {
        TreePrototype[] treepro = new TreePrototype[2];          //0번 나무, 1번 bbash.
        treepro[0] = new TreePrototype();
        treepro[0].prefab = Resources.Load("Prefabs/TerrainObj/tree0") as GameObject;       //나무는 0번
        treepro[1] = new TreePrototype();
        treepro[1].prefab = Resources.Load("Prefabs/TerrainObj/bbash") as GameObject;       //덤불

        data.tData.treePrototypes = treepro;
    }
    //진짜 터레인의 멧리얼을 배치
    void setGroundTexture(ref TerrainData tData) {
        // Order matches the splatmap channels: 0 and 1 share the grass texture, 2 is river, and 3
        // is dirt, used for sky cells.
        SplatPrototype[] groundtext = new SplatPrototype[4];
        groundtext[0] = CreateTextureObj("Textures/TerrainMaterial/T_Ground_Grass_01_1_A_Sm");           //일반땅
        groundtext[1] = CreateTextureObj("Textures/TerrainMaterial/T_Ground_Grass_01_1_A_Sm");           //돌산
        groundtext[2] = CreateTextureObj("Textures/TerrainMaterial/river");                              //강
        groundtext[3] = CreateTextureObj("Textures/TerrainMaterial/T_Ground_Dirt_01_A_Sm");              //투명지대

        tData.splatPrototypes = groundtext;
    }

    //잔디를 씌운다.
    void setGrassTexture(ref TerrainData tData) {
        List<DetailPrototype> grass = new List<DetailPrototype>();
        // List order is the detail layer index SetGrassOnTerrain writes: 0 bush, 1 clover, 2 bush,
        // 3 fern for c_BHgreen cells, 4 heather.
        grass.Add(CreateGrass("Textures/TerrainMaterial/prefab_unity_grass_grass_bush_simple_01", false, 2, true));
        grass.Add(CreateGrass("Textures/TerrainMaterial/prefab_unity_grass_clover_01", false, 5, false));
        grass.Add(CreateGrass("Textures/TerrainMaterial/prefab_unity_grass_grass_bush_simple_04", false, 1f, true));

        grass.Add(CreateGrass("Textures/TerrainMaterial/prefab_unity_grass_fern_01_0", false, 2, false));
        grass.Add(CreateGrass("Textures/TerrainMaterial/prefab_unity_grass_forest_heather_simple_01", false, 2, false));
        grass.Add(CreateGrass("Textures/TerrainMaterial/prefab_unity_grass_nettle_01_1", false, 3, false));

        tData.detailPrototypes = grass.ToArray();
        tData.wavingGrassAmount = 0.1f;                                                                         //잔디의 흔들림 정도,
    }
    DetailPrototype CreateGrass(string path, bool isTexture, float gscale, bool isgreen) {
        DetailPrototype grass = new DetailPrototype();
        if (isTexture) {
            grass.prototypeTexture = Resources.Load(path) as Texture2D;
        }
        if (!isTexture) {
            grass.prototype = Resources.Load(path) as GameObject;
        }
        grass.prototype = Resources.Load(path) as GameObject;
        //잔디 모델의 크기값 조절
        grass.minWidth = 0.62f * gscale;
        grass.maxWidth = 1.29f * gscale;
        grass.maxHeight = 0.94f * gscale;
        grass.minHeight = 0.47f * gscale;
        grass.noiseSpread = 0.5f;
        //잔디 색상 조절
        grass.healthyColor = new Color(1, 1, 1);
        // Only bushes get a green dry color; the others use Unity's default dry color.
        if (isgreen) { grass.dryColor = new Color(0.2f, 0.5f, 0.2f); }

        if (!isTexture) { grass.usePrototypeMesh = true; }

        return grass;
    }

    //나무 인스턴스를 리턴 -> 나무 텍스쳐에 저장이 된다.
    TreeInstance GetTreeInstance(float x, float y, float h, int index) {
        // TreeInstance positions are normalized, with the height value placed in y.
        Vector3 pos = new Vector3(x, h, y);
        // The first request for an index creates the instance and later requests reuse it, so
        // index must be below 10.
        if (!istreeobjLoad[index]) {
            treeobj[index] = new TreeInstance();
            istreeobjLoad[index] = true; // true 로 변경
        }
        //이미 불러온 객체를 씀. 나무객체를 만들때 밑에 나무에 들어갈 정보들
        treeobj[index].color = Color.white;
        treeobj[index].heightScale = 1.8f;
        treeobj[index].lightmapColor = Color.white;
        treeobj[index].position = pos;
        treeobj[index].prototypeIndex = index;
        // Width varies randomly between 0.8 and 1.1, while height is fixed at 1.8.
        treeobj[index].widthScale = UnityEngine.Random.Range(0.8f, 1.1f);

        return treeobj[index];
    }
    //텍스쳐 입히기
    SplatPrototype CreateTextureObj(string path) {
        // Tile size 10 × 10 sets how many world units one texture repeat covers.
        return new SplatPrototype() {
            texture = Resources.Load(path) as Texture2D,
            tileSize = new Vector2(10, 10)
        };
    }
    //텍스쳐의 색을 받아오기위한 bool값 전달
    void copyColorMap(ref Color[,] Map, ref Texture2D Material) {
        // GetPixel counts y from the bottom row, so row 0 of every map is the image's bottom edge,
        // matching heightmap row 0.
        for (int i = 0; i < Material.height; i++) {
            for (int j = 0; j < Material.width; j++) {
                Map[i, j] = Material.GetPixel(j, i);
            }
        }
    }
    //높이맵 생성
    void createHeightMap(ref TerrainCreateData data, Color[,] TextureMap, int x, int y) {

        // All cells start at 0, which the growth loop reads as not yet reached.
        float[,] Map = new float[data.sizey, data.sizex];       //서낮게 초기화한다.

        // The seed is the only positive cell at first; growth spreads only from positive cells.
        Map[y, x] = 0.1f; // 붉은 점을 찍어서하늘로 뻗음

        float maxH = 40;

        // At each level h, type 0 floods dark pixels (grayscale below 0.1) next to any reached
        // cell with h/40, then type 1 floods light pixels (above 0.9) with (h+1)/40. Mid-gray
        // pixels stay 0 and block growth. Trace: dark cells around the seed get 1/40 = 0.025,
        // light cells beyond them 0.05, dark cells beyond those at h = 2 get 0.05, and light cells
        // after that get 0.075.
        for (int h = 1; h < maxH; h++) {       // 색상인식-> 단계별로 터레인의 높낮이 높게 표현
            for (int type = 0; type < 2; type++) {       //정풍향, 역풍향
                // Sweeps repeat until one changes nothing, capped at 500. An in-place row-major
                // sweep spreads far toward higher indices but only one cell toward lower ones, so
                // it needs several passes.
                for (int over = 0; over < 500; over++) {

                    bool okflag = false;        //해당 과정을 거쳤다. = 크기에 상관없이 바뀌는게 있었다.
                    for (int i = 0; i < data.sizey; i++) {
                        for (int j = 0; j < data.sizex; j++) {
                            if (Map[Mathf.Max(i - 1, 0), j] > 0 ||
                                Map[i, Mathf.Max(j - 1, 0)] > 0 ||
                                Map[Mathf.Min(i + 1, data.sizey - 1), j] > 0 ||
                                Map[i, Mathf.Min(j + 1, data.sizex - 1)] > 0) { //어느한면이라도 0이상이면
                                if (type == 0) {
                                    if (TextureMap[i, j].grayscale < 0.1f && Map[i, j] == 0) {
                                        Map[i, j] = h / maxH;
                                        okflag = true;
                                    }
                                }
                                else {
                                    if (TextureMap[i, j].grayscale > 0.9f && Map[i, j] == 0) {
                                        Map[i, j] = (h + 1) / maxH;
                                        okflag = true;
                                    }
                                }
                            }
                        }
                    }  
                    if (okflag == false) {
                        break;
                    }
                }
            }
        }
        for(int i =0; i<data.sizey;i++) {
            for(int j =0; j<data.sizex;j++) {
                // Doubles every height, so 0.05 becomes 0.1.
                Map[i, j] *= 2;
            }
        }
        // Smoothing runs after doubling and replaces the hard steps between levels with slopes.
        average(ref Map, data.sizex, data.sizey);
        data.heightMap = Map;
    }
    void average(ref float[,] map, int x, int y) {
        // Three passes of a 3 × 3 box average, done in place, so cells above and to the left are
        // already smoothed when read. Edge and corner cells average 6 or 4 values, and num is
        // never zero because the center always counts.
        for (int m = 0; m < 3; m++) {
            for (int i = 0; i < y; i++) {
                for (int j = 0; j < x; j++) {
                    float sum = 0;
                    float num = 0;
                    for (int k = 0; k < 9; k++) {
                        int gx = j + (k % 3 - 1);
                        int gy = i + (k / 3 - 1);
                        if (gx >= 0 && gx < x && gy >= 0 && gy < y) {
                            sum += map[gy, gx];
                            num++;
                        }
                    }
                    map[i, j] = sum / num;
                }
            }
        }
    }
    //텍스쳐의 출발 지점을 나타내는 (1,0,0) 을 찾음
    void getRedPoint(ref int x, ref int y, Color[,] TextureMap) {
        for (int i = 0; i < TextureMap.GetLength(0); i++) {
            for (int j = 0; j < TextureMap.GetLength(0); j++) {
                // Matches red 1 with blue at most 0.1; green is not tested. Later rows overwrite
                // earlier ones, so the result is the first match in the last row that has one.
                if (TextureMap[i, j].r == 1 && TextureMap[i, j].b <= 0.1) {
                    x = j;
                    y = i;
                    break;
                }
            }
        }
    }


    /// <summary>
    /// Trees and grass live in the TerrainData, so only the stones in MapGameObj need destroying.
    /// Destroy(this) removes only this component.
    /// </summary>
    public void DestroyObj() {        //터레인에 생성된 오브젝트를 다 지움
        foreach (var d in MapGameObj) {
            Destroy(d);
        }
        targetTerrain.terrainData = null;
        targetTerrain = null;
        Destroy(this);
    }


    // 터레인에 텍스쳐에 해당하는 값을 검출함
    public float GetHeight(int x, int y) {          //해당 점의 높이를 얻음
        float cur = -1;
        // Out-of-range coordinates are clamped to the nearest edge; on a 258 × 258 map,
        // GetHeight(-3, 500) reads heightMap[257, 0].
        if (x < 0) x = 0;
        if (y < 0) y = 0;
        if (x > data.sizex - 1) x = data.sizex - 1;
        if (y > data.sizey - 1) y = data.sizey - 1;

        // Returns the smoothed, doubled value from data.heightMap, not a world-space height.
        if (data != null) return data.heightMap[y, x];

        return cur;
    }

    /// <summary>
    /// Reads one alphamap sample and returns the first layer whose weight is exactly 1. Given the
    /// splatmap written above, this gives 0 for open ground, 2 for river and 3 for sky areas, with
    /// 0 also when no layer matches. x and y are alphamap coordinates.
    /// </summary>
    public int GettextMapInfo(int x, int y) {         //현재 텍스쳐 종류를 얻음 ( ex : 강, 숲, 초원 )
        int cur = 0;             //반환 값
        // Only layers 0 to 3 are checked.
        float[,,] tex = data.tData.GetAlphamaps(x, y, 1, 1);      //입력받은 좌표의 맵 정보를 얻어냄

        for (int i = 0; i < 4; i++) {       //4개의 텍스쳐 중 해당하는 값을 찾음
            if (tex[0, 0, i] == 1) {            //찾아서
                cur = i;                        //입력
                break;                          //빠져나옴
            }
        }
        return cur;
    }

    /// <summary>
    /// Returns 1 for c_Bgreen, 2 for c_BHgreen, and 0 for anything else; the lookup is [y, x], so y
    /// is the row.
    /// </summary>
    public int GetTerrainTextureInfo(int x, int y) { //해당 위치의 텍스쳐 종류를 반환해줌
        int cur = 0;
        if (TexcolorMap[y, x] == MapColor.c_Bgreen) cur = 1;
        if (TexcolorMap[y, x] == MapColor.c_BHgreen) cur = 2;

        return cur;
    }
}
