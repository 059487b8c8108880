/*
 * Prints a banner and two green Success lines, then looks up the host's addresses through DNS and
 * a MAC address through WMI, shows the first address with that MAC, and waits for a key. Main
 * creates a Program instance only to call the instance lookups. The static color helpers change
 * the shared console foreground color, so after the first PrintSuccess all later text is white
 * rather than the magenta set at start.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Management;

namespace 控制台应用程序查询本机IP地址
{
    class Program
    {
        [DllImport("Iphlpapi.dll")]
        private static extern int SendARP(Int32 dest, Int32 host, ref Int64 mac, ref Int32 length);
        [DllImport("Ws2_32.dll")]
        private static extern Int32 inet_addr(string ip);

        static void Main(string[] args)
        {
            Console.ForegroundColor = ConsoleColor.Magenta; //设置前景色，即字符的颜色
            Console.Title = "查询本机IP地址和MAC地址";
            Program p=new Program();

            Console.WriteLine("****************************************************************************");
            Console.WriteLine("*"+"   CMD-查询本机IP地址                                  ");
            Console.WriteLine("*"+"   Developer by: briviria                                      ");
            Console.WriteLine("****************************************************************************");
            Console.WriteLine();

            Console.WriteLine("ping 127.0.0.1……");
            PrintSuccess();

            Console.WriteLine("正在查询本机IP地址……：");
            PrintSuccess();

            string[] ips = p.GetLocalIP();  //获取本机有多个IP
            // Takes only the first address DNS lists; if the list is empty, this index throws
            // IndexOutOfRangeException.
            string strIP=ips[0];
            // Uses the first WMI variant, which yields a single adapter's MAC; GetLocalMac would
            // instead join the MAC of every enabled adapter.
            string strMac = p.getLocalMac();

            //获取本机的局域网IP和MAC地址

            Console.WriteLine("本机IP："+strIP+" \n本机MAC： "+strMac);
            Console.WriteLine();

            Console.Write("…… 按任意键退出……");
            Console.ReadKey(true);
        }

        /// <summary>
        /// 获取本机IP地址
        /// </summary>
        public string getLocalIP()
        {
            string strHostName = Dns.GetHostName(); //得到本机的主机名
            // Resolves the host name through DNS rather than enumerating network interfaces, so
            // the result depends on name resolution; index 0 throws if the list is empty.
            IPHostEntry ipEntry = Dns.GetHostByName(strHostName); //取得本机IP
            string IP_Info = ipEntry.AddressList[0].ToString();

            return IP_Info;
        }

        public string[] GetLocalIP()
        {
            string hostName = Dns.GetHostName();
            IPHostEntry ipEntry = Dns.GetHostByName(hostName);
            IPAddress[] addr = ipEntry.AddressList;
            // The array matches AddressList in length and order; an empty list gives an empty
            // array, which Main's ips[0] then fails on.
            string[] IP_Infos = new string[addr.Length];
            for (int i = 0; i < addr.Length; i++)
            {
                IP_Infos[i] = addr[i].ToString();
            }
            return IP_Infos;
        }

        /// <summary>
        /// 获取本机MAC地址——方式1
        /// </summary>
        /// <returns></returns>
        public string getLocalMac()
        {
            string macAddress = String.Empty;

            //用WMI查询Win32_NetworkAdapterConfiguration中的信息来取得MAC地址
            ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = mos.Get();

            foreach (ManagementObject mo in moc)
            {
                // Keeps overwriting, so the result is the MAC of the last IP-enabled adapter WMI
                // returns, not the first. If none is enabled, the result is empty, as in GetLocalMac.
                if (mo["IPEnabled"].ToString() == "True")
                    macAddress = mo["MacAddress"].ToString();
            }

            // An empty string comes back unchanged when no adapter matched.
            return macAddress.ToUpper();
        }

        /// <summary>
        /// 获取本机MAC地址方式2
        /// </summary>
        /// <returns></returns>
        public string GetLocalMac()
        {
            string MAC_Info = String.Empty;
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                // The cast expects IPEnabled to hold a boolean, while getLocalMac compares its
                // string form. Matches are appended with no separator, so two enabled adapters
                // give one run-together string.
                if (((bool)mo["IPEnabled"]) == true)
                    MAC_Info += mo["MacAddress"].ToString();
            }
            return MAC_Info.ToUpper();
        }

        /// <summary>
        /// 恢复白色字体
        /// </summary>
        public static void reColor()
        {
            Console.ForegroundColor = ConsoleColor.White;
        }
 
        /// <summary>
        /// 输出绿色 Success
        /// </summary>
        public static void PrintSuccess()
        {
            // Green applies only to the Success line; reColor then sets white, not the color that
            // was active before the call.
            Console.ForegroundColor = ConsoleColor.Green;
            Console.WriteLine("Success");
            reColor();
        }
    }
}
