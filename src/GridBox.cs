/*
 * Enumerates stroke paths over a level-by-level grid of points and writes samples of them to text
 * files under the streaming assets folder. Start builds the grid and its neighbour table, then
 * seeds mLineBox either with every one-stroke path from a few start points or with a set loaded
 * from the file for mStartAmount strokes. The first button extends the stored set one stroke at a
 * time. A coroutine expands calculatePerTimer parent paths per wait and trims each new set to
 * maxBranch random paths, until mEndAmount strokes are built. The other two buttons save the
 * stored sets, either one file per stroke count or all in one file.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System;


/// <summary>
/// Holds the whole search state; mLineBox maps a stroke count to the paths with that many strokes,
/// and each count is built only from the count one below it.
/// </summary>
public class GridBox : MonoBehaviour
{
    /// <summary>
    /// title, message and progress show which stroke count is being built and how many of its
    /// parent paths have been expanded.
    /// </summary>
    public Text title;
    public Text message;
    public Slider progress;

    /// <summary>
    /// button starts the computation, button1 saves one file per stroke count and button2 saves a
    /// single combined file; each hides itself after its first click.
    /// </summary>
    public Button button;
    public Button button1;
    public Button button2;

    /// <summary>
    /// Grid coordinate of one point; InitGrid fills x in the outer loop, so the point at (x, y)
    /// gets list index x * level + y, e.g. (1, 2) on a 3x3 grid is index 5.
    /// </summary>
    [Serializable]
    public class MyV2
    {
        public int x;
        public int y;
    }

    /// <summary>
    /// One path through grid points: mIndex holds the visited points in order and mLineList holds
    /// each used segment in both directions, so a segment can be drawn only once, from whichever
    /// end.
    /// </summary>
    [Serializable]
    public class LinePackage
    {
        public int mBoxLevel = 3;
        /// <summary>
        /// Counts segments that AddLine actually added; segments it skips as already drawn are not
        /// counted.
        /// </summary>
        public int mLineNumber;
        public List<int> mIndex;
        public List<string> mLineList;

        /// <summary>
        /// Starts a path at a single point with no segments.
        /// </summary>
        public LinePackage(int boxLevel, int index)
        {
            mLineNumber = 0;

            mBoxLevel = boxLevel;
            mIndex = new List<int>();
            mIndex.Add(index);
            mLineList = new List<string>();
        }

        /// <summary>
        /// Rebuilds a path from one saved entry such as "0-4-5,": text after the first comma is
        /// dropped, the first number becomes the start point and each later number is added with
        /// AddLine, giving points 0, 4, 5 and two segments. int.Parse throws if any part is not an
        /// integer.
        /// </summary>
        public LinePackage(int boxLevel, string msg)
        {
            mLineNumber = 0;

            mBoxLevel = boxLevel;
            var data = msg.Split(',');

            var data1 = data[0].Split('-');
            int index = int.Parse(data1[0]);
            mIndex = new List<int>();
            mIndex.Add(index);
            mLineList = new List<string>();
            for (int i = 1; i < data1.Length; i++)
            {
                this.AddLine(int.Parse(data1[i]));
            }
        }

        //这是具体的复制实现
        public LinePackage Copy()
        {
            // MemberwiseClone would share both lists with the original, so they are replaced with
            // new lists; FindLine extends one copy per neighbour, and shared lists would let one
            // branch's segments appear in its siblings.
            LinePackage item = (LinePackage)MemberwiseClone();
            item.mIndex = mIndex != null ? new List<int>(mIndex) : null;
            item.mLineList = mLineList != null ? new List<string>(mLineList) : null;
            return item;
        }

        /// <summary>
        /// Point where the next segment starts; both constructors add a start point, so mIndex is
        /// never empty here.
        /// </summary>
        public int currentIndex
        {
            get
            {
                return mIndex[mIndex.Count - 1];
            }
        }

        public int beginIndex
        {
            get
            {
                 return mIndex[0];
            }
        }

        /// <summary>
        /// Joins the points with '-', e.g. points 0, 4, 5 give "0-4-5", the form the string
        /// constructor reads back.
        /// </summary>
        public string Road()
        {
            string road = "";

            for (int i = 0; i < mIndex.Count; i++)
            {
                road += mIndex[i];
                if (i != mIndex.Count - 1)
                {
                    road += "-";
                }
            }

            return road;
        }

        /// <summary>
        /// Draws a segment from the current point to endIndex. If that segment is already used in
        /// either direction nothing changes, so the path neither grows nor moves its end.
        /// </summary>
        public void AddLine(int endIndex)
        {
            int startIndex = currentIndex;
            if (mLineList.Contains(startIndex.ToString() + "-" + endIndex.ToString()))
            {
                return;
            }

            if (mLineList.Contains(endIndex.ToString() + "-" + startIndex.ToString()))
            {
                return;
            }

            // Storing both orders lets a single Contains check match a segment whichever way it
            // was drawn.
            mLineList.Add(startIndex.ToString() + "-" + endIndex.ToString());//这是个双向的Graph
            mLineList.Add(endIndex.ToString() + "-" + startIndex.ToString());

            mIndex.Add(endIndex);
            mLineNumber++;
        }

        /// <summary>
        /// True when the segment between the current point and endIndex is already drawn; only
        /// segments are checked, so a path may pass through a point again along a new segment.
        /// </summary>
        public bool ContainLine(int endIndex)
        {
            int startIndex = currentIndex;
            if (mLineList.Contains(startIndex.ToString() + "-" + endIndex.ToString()))
            {
                return true;
            }

            if (mLineList.Contains(endIndex.ToString() + "-" + startIndex.ToString()))
            {
                return true;
            }
            return false;
        }
    }

/// <summary>
/// All grid points in creation order; a point's index in this list is its id in every other
/// structure.
/// </summary>
public List<GridBox.MyV2> mGridList = new List<GridBox.MyV2>();
        /// <summary>
        /// Point id to the ids it can be joined to with one segment.
        /// </summary>
        public Dictionary<int, List<int>> mConnectDict = new Dictionary<int, List<int>>();
        public int mBoxLevel = 3;
    /// <summary>
    /// Stroke count loaded from file at start; 0 means the one-stroke paths are built instead.
    /// </summary>
    public int mStartAmount = 5;
    /// <summary>
    /// Computation stops once this stroke count has been built.
    /// </summary>
    public int mEndAmount = 6;
    /// <summary>
    /// Holds the seeded stroke count; ButtonClicked continues from its last entry.
    /// </summary>
    public List<int> mAmountList = new List<int>();
        public Dictionary<int, List<LinePackage>> mLineBox = new Dictionary<int, List<LinePackage>>();

        /// <summary>
        /// Upper bound on paths kept per stroke count, applied after each count is built and when
        /// loading a file.
        /// </summary>
        public int maxBranch = 3000;
        /// <summary>
        /// Seconds FindLine waits before each batch, so frames are drawn between batches.
        /// </summary>
        public float waitTimer = 0.05f;
        /// <summary>
        /// Number of parent paths expanded in one batch.
        /// </summary>
        public int calculatePerTimer = 100;
        public string fileCalculating;

    /// <summary>
    /// Stroke count currently being built.
    /// </summary>
    public int currentLine;
    public int calculateProgress;
    public int completedProgress;

/// <summary>
/// totalBranch is the number of parent paths to expand for currentLine; currentBranch is the offset
/// of the next batch.
/// </summary>
public int totalBranch;
public int currentBranch;

public CompletedCallback downloadComplete = null;

/// <summary>
/// The grid and seed set must exist before the first button is clicked; each listener passes a
/// fixed selection number.
/// </summary>
void Start()
{
    InitGrid(mBoxLevel);

    button.onClick.AddListener(() =>
    {
        ButtonClicked(0);
    });
    button1.onClick.AddListener(() =>
    {
        ButtonClicked(1);
    });
    button2.onClick.AddListener(() =>
    {
        ButtonClicked(2);
    });

}

public void InitGrid(int level)
{
    //初始化九矩阵的子块
    mGridList.Clear();
    // Points are created row by row, giving each point the index x * level + y.
    for (int x = 0; x < level; x++)
    {
        for (int y = 0; y < level; y++)
        {
            GridBox.MyV2 grid = new GridBox.MyV2();
            grid.x = x;
            grid.y = y;
            mGridList.Add(grid);
        }
    }

    //初始化箱子块连线字典
    mConnectDict.Clear();
    // Two distinct points are joined when they are next to each other in a row, column or
    // diagonal, or a (1,2) or (2,1) step apart. Longer straight or diagonal steps are caught by
    // the earlier branches and rejected. On a 3x3 grid point 0 gets 1, 3, 4, 5 and 7.
    for (int i = 0; i < mGridList.Count; i++)
    {
        List<int> newList = new List<int>();
        for (int j = 0; j < mGridList.Count; j++)
        {
            if (i == j)
            {
                continue;
            }

            if (mGridList[i].x == mGridList[j].x)
            {
                if (Mathf.Abs(mGridList[i].y - mGridList[j].y) == 1)
                {
                    newList.Add(j);
                }
            }
            else if (mGridList[i].y == mGridList[j].y)
            {
                if (Mathf.Abs(mGridList[i].x - mGridList[j].x) == 1)
                {
                    newList.Add(j);
                }
            }
            else if (Mathf.Abs(mGridList[i].x - mGridList[j].x) == Mathf.Abs(mGridList[i].y - mGridList[j].y))//斜方向
            {
                if (Mathf.Abs(mGridList[i].y - mGridList[j].y) == 1 && Mathf.Abs(mGridList[i].x - mGridList[j].x) == 1)
                {
                    newList.Add(j);
                }
            }
            else if (Mathf.Abs(mGridList[i].x - mGridList[j].x) + Mathf.Abs(mGridList[i].y - mGridList[j].y) == 3)//丁方向
            {
                newList.Add(j);
            }
        }
        mConnectDict.Add(i, newList);
    }
            // Clearing matters because AmountOne and LoadFile store their set with Dictionary.Add,
            // which throws on a key already present.
            mLineBox.Clear();
            mAmountList.Clear();


            // The seed is stored under key 1 or mStartAmount and that key goes into mAmountList.
            // If the file is missing nothing is stored, and CalculateStart later finds no parent
            // set.
            if (mStartAmount == 0)//没输入，就开始计算文件
            {
                AmountOne();
                mAmountList.Add(1);
            }
            else//通过读取文件，生成后续
            {
                LoadFile(mBoxLevel, mStartAmount);
                mAmountList.Add(mStartAmount);
            }
        }



        /// <summary>
        /// Selection 0 builds the count after the seeded one, e.g. a seed of 5 starts at 6.
        /// </summary>
        public void ButtonClicked(int selection)
        {
            if (selection == 0)
            {
                currentLine = mAmountList[mAmountList.Count - 1] + 1;
                CalculateStart();
                button.gameObject.SetActive(false);
            }
            else if(selection == 1)
            {
                SaveFileOneByOne();
                button1.gameObject.SetActive(false);
            }else if(selection == 2)
            {
                SaveFileAll();
                button2.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Adds an empty list for currentLine and, if the set one stroke shorter exists, starts the
        /// first batch at offset 0 with CalculateNext as its continuation. mLineBox.Add throws if
        /// currentLine already has a list.
        /// </summary>
        private void CalculateStart()
        {
            fileCalculating = "计算中： " + mBoxLevel + "-" + currentLine;


            mLineBox.Add(currentLine, new List<LinePackage>());
            currentBranch = 0;
            if(mLineBox.ContainsKey(currentLine - 1))
            {
                totalBranch = mLineBox[currentLine - 1].Count;
                title.text = fileCalculating;

                message.text = "进度： " + currentBranch + "/" + totalBranch;
                progress.value = ((float)currentBranch) / totalBranch;
                
                StartCoroutine(FindLine(currentLine, currentBranch, CalculateNext));
            }
        }

        /// <summary>
        /// Waits waitTimer, then expands the parents at offsets index to index + calculatePerTimer
        /// - 1, e.g. 200 to 299 for batches of 100. The callback runs even when either set is
        /// missing.
        /// </summary>
        private System.Collections.IEnumerator FindLine(int lineNumber, int index, CompletedCallback callback)
        {
            yield return new WaitForSeconds(waitTimer);

            if (mLineBox.ContainsKey(lineNumber) && mLineBox.ContainsKey(lineNumber - 1))
            {
                List<LinePackage> nextLays = mLineBox[lineNumber];
                List<LinePackage> currentLays = mLineBox[lineNumber - 1];


                for (int a = index; a < index + calculatePerTimer; a++)
                {
                    // Offsets past the end are skipped, so the last batch may be partial.
                    if (currentLays.Count <= a)
                    {
                        continue;
                    }

                    int current = currentLays[a].currentIndex;
                    if (mConnectDict.ContainsKey(current))
                    {
                        for (int c = 0; c < mConnectDict[current].Count; c++)
                        {
                            int cIndex = mConnectDict[current][c];
                            // Each parent is copied once per neighbour of its end point whose
                            // segment it has not yet drawn, and the copy gains that segment.
                            if (!currentLays[a].ContainLine(cIndex))
                            {
                                LinePackage newLines = currentLays[a].Copy();
                                newLines.AddLine(cIndex);

                                nextLays.Add(newLines);
                            }
                        }
                    }
                }
            }

            if (callback != null)
            {
                callback.Invoke();
            }

        }

        /// <summary>
        /// Builds every one-segment path: one path per neighbour of each start point listed for the
        /// level. On a 3x3 grid point 0 alone yields 0-1, 0-3, 0-4, 0-5 and 0-7. Levels other than
        /// 3, 4 and 5 list no start points, so the stored set is empty.
        /// </summary>
        public void AmountOne()//第一笔线的特殊处理
        {
            List<int> canLinePoints = new List<int>();
            switch (mBoxLevel)
            {
                case 3:
                    canLinePoints.Add(0);
                    canLinePoints.Add(1);
                    canLinePoints.Add(2);
                    canLinePoints.Add(4);
                    break;
                case 4:
                    canLinePoints.Add(0);
                    canLinePoints.Add(1);
                    canLinePoints.Add(2);
                    canLinePoints.Add(3);
                    canLinePoints.Add(5);
                    canLinePoints.Add(6);
                    break;
                case 5:
                    canLinePoints.Add(0);
                    canLinePoints.Add(1);
                    canLinePoints.Add(2);
                    canLinePoints.Add(3);
                    canLinePoints.Add(4);
                    canLinePoints.Add(6);
                    canLinePoints.Add(7);
                    canLinePoints.Add(8);
                    canLinePoints.Add(12);
                    break;

            }

            List<LinePackage> newLines = new List<LinePackage>();
            for (int i = 0; i < this.mGridList.Count; i++)
            {
                if (mConnectDict.ContainsKey(i) && canLinePoints.Contains(i))
                {
                    for (int j = 0; j < mConnectDict[i].Count; j++)
                    {
                        LinePackage line = new LinePackage(mBoxLevel, i);

                        int nextIndex = mConnectDict[i][j];
                        line.AddLine(nextIndex);
                        newLines.Add(line);
                    }

                }
            }

            mLineBox.Add(1, newLines);
        }

        /// <summary>
        /// Runs after each batch. It advances the offset and schedules batches until all parents
        /// are covered; with 250 parents and batches of 100, batches run at 0, 100 and 200 and the
        /// count finishes when the offset reaches 300.
        /// </summary>
        private void CalculateNext()
        {
            currentBranch += calculatePerTimer;
            if (currentBranch < totalBranch)
            {
                title.text = fileCalculating;
                message.text = "进度： " + currentBranch + "/" + totalBranch;
                progress.value = ((float)currentBranch) / totalBranch;
                StartCoroutine(FindLine(currentLine, currentBranch, CalculateNext));
            }
            else
            {
                // An empty result means no path could take another segment; the chain stops
                // without trimming or moving to the next count.
                if(mLineBox[currentLine].Count == 0)
                {
                    Debug.LogError(mBoxLevel + "-" + currentLine + "  已经没有多的路径了！");
                    return;
                }

                

                // Trimming comes before the next count starts, so each expansion reads at most
                // maxBranch parents.
                KeepLimiteData(currentLine);
                Debug.Log(mBoxLevel + "-" + currentLine + "算好: " + Time.realtimeSinceStartup);

                if (currentLine < mEndAmount)
                {
                    currentLine++;
                    CalculateStart();
                }
                else
                {
                    title.text = fileCalculating;
                    progress.value = 1;
                    message.text = "已全部完成!";
                }
            }
        }

        /// <summary>
        /// Reduces the set for a stroke count to exactly maxBranch randomly chosen paths when it is
        /// larger, and leaves it unchanged otherwise.
        /// </summary>
        public void KeepLimiteData(int amount)
        {
            if(mLineBox.ContainsKey(amount) && mLineBox[amount].Count > maxBranch)
            {
                Debug.Log(mLineBox[amount].Count + "  取 " + maxBranch);
                // Above twice maxBranch, drawing maxBranch paths into a new list takes fewer steps
                // than removing the surplus; with maxBranch 3000, 7000 paths mean 3000 draws
                // instead of 4000 removals, while 5000 paths mean 2000 removals.
                if (mLineBox[amount].Count > 2 * maxBranch)
                {
                      var branchList = new List<LinePackage>();
                    while(branchList.Count < maxBranch)
                    {
                        int position = UnityEngine.Random.Range(0, mLineBox[amount].Count);
                        branchList.Add(mLineBox[amount][position]);
                        mLineBox[amount].RemoveAt(position);
                    }


                    mLineBox[amount] = branchList;
                }
                else
                {
                    while (mLineBox[amount].Count > maxBranch)
                    {
                        int position = UnityEngine.Random.Range(0, mLineBox[amount].Count);
                        mLineBox[amount].RemoveAt(position);
                    }
                }
            }
        }


        /// <summary>
        /// Writes one UTF-16 file per stored stroke count from mStartAmount to mEndAmount, named
        /// level-count.txt in the levelxlevel folder, replacing any existing file. Each line holds
        /// Road() plus a comma, which the string constructor reads back.
        /// </summary>
        public void SaveFileOneByOne()
        {
            for (int i = mStartAmount; i <= mEndAmount; i++)
            {
                if (!mLineBox.ContainsKey(i))
                {
                    continue;
                }

                string msg = "";
                for (int j = 0; j < mLineBox[i].Count; j++)//存入文件里面
                {
                    msg += mLineBox[i][j].Road() + ",";

                    if(j != mLineBox[i].Count - 1)
                    {
                        msg += "\n";
                    }

                    // The check comes after the append, so at most 302 entries (indices 0 to 301)
                    // are written. A cut-off file then ends with a newline, which LoadFile skips
                    // as an empty entry.
                    if(j > 300)
                    {
                        break;
                    }
                }

             string fileName = mBoxLevel + "-" + i + ".txt";
                          string filePath = Application.streamingAssetsPath + "/" + mBoxLevel + "x" + mBoxLevel + "/" + fileName;
                          StreamWriter sw = new StreamWriter(filePath, false, Encoding.Unicode);
                          sw.Write(msg);
                          sw.Close();
            }
        }

        /// <summary>
        /// Concatenates all stored counts into the single file levelxlevel-All.txt, one Road() per
        /// line with no comma.
        /// </summary>
        public void SaveFileAll()
        {
            string msg = "";


            for (int j = mStartAmount; j <= mEndAmount; j++)
            {
                if (mLineBox.ContainsKey(j))
                {
                    Debug.Log("Save File " + mBoxLevel + "-" + j + ": " + mLineBox[j].Count);//存入文件里面

                    for (int i = 0; i < mLineBox[j].Count; i++)//存入文件里面
                    {
                        // Checked before the append, so at most 301 paths per stroke count are
                        // written.
                        if (i > 300)
                        {
                            break;
                        }
                        msg += mLineBox[j][i].Road() + "\n";
                    }


                }
            }
            string fileName = mBoxLevel + "x" + mBoxLevel +"-All.txt";
             string filePath = Application.streamingAssetsPath + "/" + mBoxLevel + "x" + mBoxLevel + "/" + fileName;
                          StreamWriter sw = new StreamWriter(filePath, false, Encoding.Unicode);
                          sw.Write(msg);
                          sw.Close();
            Debug.Log(fileName + " Save Complete!");
        }


        /// <summary>
        /// Reads the file for a stroke count, keeps at most maxBranch lines chosen at random,
        /// parses each non-empty line into a LinePackage and stores them under amount. Returns
        /// false and logs when the file does not exist.
        /// </summary>
        public bool LoadFile(int level, int amount)
        {
            string fileName = level + "-" + amount + ".txt";
            string filePath = Application.streamingAssetsPath + "/" + mBoxLevel + "x" + mBoxLevel + "/" + fileName;

            string allCombo = "";

            if (File.Exists(filePath))
            {
                StreamReader sr = new StreamReader(filePath, Encoding.UTF8);
                allCombo = sr.ReadToEnd();
                sr.Close();

                List<LinePackage> lines = new List<LinePackage>();
                string[] comboArray = allCombo.Split('\n');



                // The limit counts split lines, empty ones included; empty lines kept here are
                // dropped during parsing, so fewer than maxBranch paths can result.
                if (comboArray.Length > maxBranch)
                {
                    Debug.Log(comboArray.Length + "  取 " + maxBranch);

                    List<string> newCombo = new List<string>();
                    for(int i = 0; i < comboArray.Length; i ++)
                    {
                        newCombo.Add(comboArray[i]);
                    }

                    comboArray = new string[maxBranch];

                    // As in KeepLimiteData, above twice maxBranch it draws maxBranch lines into
                    // the array; the index check ends the loop, since after maxBranch draws more
                    // than maxBranch lines still remain.
                    if (newCombo.Count > 2 * maxBranch)
                    {
                        int index = 0;
                        while(newCombo.Count > maxBranch)
                        {
                            int position = UnityEngine.Random.Range(0, newCombo.Count);

                            comboArray[index] = newCombo[position];
                            index++;
                            newCombo.RemoveAt(position);
                            if (index >= maxBranch)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Otherwise random lines are removed until maxBranch remain, then copied
                        // into the array in order.
                        while (newCombo.Count > maxBranch)
                        {
                            int position = UnityEngine.Random.Range(0, newCombo.Count);
                            newCombo.RemoveAt(position);
                        }

                        for (int i = 0; i < newCombo.Count; i++)
                        {
                            comboArray[i] = newCombo[i];
                        }
                    }
                }

                for (int i = 0; i < comboArray.Length; i ++)
                {
                    if(!string.IsNullOrEmpty(comboArray[i]))
                    {
                        LinePackage line = new LinePackage(level, comboArray[i]);
                        lines.Add(line);
                    }

                }

                Debug.Log("Load File " + level + "-" + amount +": " + lines.Count);
                // Add throws if amount is already stored.
                mLineBox.Add(amount, lines);

                return true;
            }
            else
            {
                Debug.LogError("找不到文件： " + fileName);

                return false;
            }
        }
    }
