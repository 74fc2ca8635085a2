/*
 * Reads sets of x and y values from the console, fits the line y = ax + b to each set by least
 * squares, and prints the coefficients. Main collects the data. MultiLine builds the normal
 * equations as an augmented matrix from power sums given by the two SumArr overloads. ComputGauss
 * solves that matrix by Gaussian elimination and back substitution. An exception in one round is
 * caught and reported, and the loop then asks for a new data set.
 */
using System;
//对结果构造最小二乘函数,建立直线方程
namespace test
{
    class Program
    {
        static void Main(string[] args)
        {
            //*******************************输出一些初始的建议信息******************************
            Console.WriteLine("本程序是“最小二乘法”拟合直线方程的通用程序");
            Console.WriteLine("输入x数据和y数据，即可根据最小二乘法拟合出直线方程y=ax+b");
            Console.WriteLine("  ");
            // Each pass handles one data set; the exit shown is a null line from ReadLine at end
            // of input.
            for (int j = 1; j >= 1; j++)
            {
                try
                {
                    //*******************************输入数据点的个数******************************
                    Console.Write(">设置数据点的个数： ");
                    string line = Console.ReadLine();
                    if (line == null) return;//输入结束时退出
                    // A non-numeric count throws here, and a negative one throws when the arrays
                    // are allocated; both reach the catch below and restart the round. A count of
                    // 0 gives all-zero sums, so a and b both print as 0.
                    int n = Convert.ToInt32(line);//测试数据点个数

                    //*******************************输入x数据******************************
                    Console.WriteLine("---输入x数据---");
                    double[] arrX = new double[n];  //待输入测试数据数组
                    for (int i = 0; i < n; i = i + 1)
                    {
                        Console.Write("请输入第{0}个数: ", i + 1);
                        arrX[i] = Convert.ToDouble(Console.ReadLine());
                    }

                    //*******************************输入y数据******************************
                    Console.WriteLine("---输入y数据---");
                    double[] arrY = new double[n];  //待输入测试数据数组
                    for (int i = 0; i < n; i = i + 1)
                    {
                        Console.Write("请输入第{0}个数: ", i + 1);
                        arrY[i] = Convert.ToDouble(Console.ReadLine());
                    }
                    //**************************利用最小二乘法求直线最佳拟合方程*************
                    int dimension = 1;
                    // A dimension of 1 gives two unknowns. For the points (1,2), (2,3), (3,5) the
                    // result is [0.33333…, 1.5], so b = 0.33333 and a = 1.5.
                    double[] result = MultiLine(arrX, arrY, n, dimension);
                    // Index 1 holds the x coefficient and index 0 the constant term, because row i
                    // of the system pairs with x^i.
                    double a = Math.Round(result[1], 5);
                    double b = Math.Round(result[0], 5);
                    Console.WriteLine("拟合结果x的系数a为：{0}，截距b为：{1}", a, b);
                    if (b >= 0)
                    {
                        Console.WriteLine("拟合的直线方程为:y={0}x+{1}", a, b);
                    }
                    else
                    {
                        // A negative b prints its own minus sign, so the plus sign is left out
                        // here.
                        Console.WriteLine("拟合的直线方程为:y={0}x{1}", a, b); 
                    }

                    Console.WriteLine("-----------continue----------");
                }
                catch (Exception err)
                {
                    Console.WriteLine(err.Message + "  请重新输入！"); 
                }
            }
        }


        /// <summary>
        /// 最小二乘法直线拟合最佳拟合方程
        /// </summary>
        /// <param name="arrX">x向量数组</param>
        /// <param name="arrY">y向量数组</param>
        /// <param name="length">样本大小</param>
        /// <param name="dimension">方程维度,如：2次方程，该值为：2</param>
        public static double[] MultiLine(double[] arrX, double[] arrY, int length, int dimension)
        {
            int n = dimension + 1;
            // The augmented matrix has n rows, with n coefficient columns plus one right-hand
            // column.
            double[,] Guass = new double[n, n + 1];

            for (int i = 0; i < n; i++)
            {
                int j;
                // Entry (i, j) is Σx^(i+j); for the sample points row 0 is [3, 6, 10] and row 1 is
                // [6, 14, 23].
                for (j = 0; j < n; j++)
                    Guass[i, j] = SumArr(arrX, j + i, length);
                // After the loop j equals n, so this fills the right-hand column with Σx^i·y.
                Guass[i, j] = SumArr(arrX, i, arrY, 1, length);
            }
            return ComputGauss(Guass, n);
        }

        /// <summary>
        /// 求数组中所有元素的乘方
        /// </summary>
        /// <param name="arr">一维数组</param>
        /// <param name="n">幂次</param>
        /// <returns>返回数组各个元素n次方的和</returns>
        public static double SumArr(double[] arr, int n, int length)
        {
            double s = 0.0;
            // Only the first length elements are read, so length must not exceed the array size.
            for (int i = 0; i < length; i++)
                if (!(arr[i] == 0 && n == 0))
                    s = s + Math.Pow(arr[i], n);
                else
                    s = s + 1;//pow（0，0）的结果不正确，直接把0^0=1;
            return s;
        }

        //arr1自变量，n1阶次，arr2因变量，n2阶次，length样本值数量；计算sum{(x^n1)*(y^n2)}
        public static double SumArr(double[] arr1, int n1, double[] arr2, int n2, int length)
        {
            double s = 0.0;
            for (int i = 0; i < length; i++)
                if (!((arr1[i] == 0 && n1 == 0) || (arr2[i] == 0 && n2 == 0)))
                    s = s + Math.Pow(arr1[i], n1) * Math.Pow(arr2[i], n2);
                else
                    s = s + (n1 == 0 ? 1 : Math.Pow(arr1[i], n1)) * (n2 == 0 ? 1 : Math.Pow(arr2[i], n2));//0^0按1计，另一项照常相乘;
            return s;
        }

        //是高斯消元法
        public static double[] ComputGauss(double[,] Guass, int n)
        {
            int i, j, k, mik;
            double max, temp, s;
            double[] X = new double[n];//方程维度
            for (i = 0; i < n; i++)
                X[i] = 0;//解向量
            for (k = 0; k < n; k++)//处理第k行
            {
                max = 0; mik = k;
                // Partial pivoting swaps into row k the row, from k down, with the largest
                // absolute value in column k. In the sample, [6, 14, 23] moves to the top.
                for (i = k; i < n; i++)//找最大
                    if (Math.Abs(Guass[i, k]) > max)
                    {
                        max = Math.Abs(Guass[i, k]);
                        mik = i;
                    }
                if (mik != k)//交换两行
                    for (j = k; j <= n; j++)
                    {
                        temp = Guass[k, j];
                        Guass[k, j] = Guass[mik, j];
                        Guass[mik, j] = temp;
                    }
                // An all-zero pivot column, for example when every x is 0, returns X before back
                // substitution, so it is still all zeros.
                if (0 == max) return X;
                // 消去项
                for (i = k + 1; i < n; i++)
                {
                    temp = Guass[i, k];
                    // Subtracts a multiple of the pivot row to clear column k below it; in the
                    // sample row 1 becomes [0, -1, -1.5].
                    for (j = k; j <= n; j++)//Gauss消去
                        Guass[i, j] = Guass[i, j] - Guass[k, j] * temp / Guass[k, k];
                }
            }
            // Solves from the last row up using the later unknowns already found: X[1] = -1.5 / -1
            // = 1.5, then X[0] = (23 - 14·1.5) / 6 = 1/3.
            for (i = n - 1; i >= 0; i--)
            {
                s = 0;
                for (j = i + 1; j < n; j++)
                    s = s + Guass[i, j] * X[j];
                X[i] = (Guass[i, n] - s) / Guass[i, i];
            }
            return X;
        }
    }
}
