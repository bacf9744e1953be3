/*
 * Shows stored records in a grid and displays an object's file contents as text. A hyperlink click
 * writes the link's Tag object to obj.xml in the working directory via CreateXMLFile, then reads
 * that file back into txtXML. The button clears txtXML, opens a database handle, loads the
 * collection picked by cbxDB index 0 or 1 into the grid, and closes the handle; any other index
 * leaves the grid unchanged.
 */
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.DeclareModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace MelraFen
{
    /// <summary>
    /// Interaction logic for DBTools.xaml
    /// </summary>
    public partial class DBTools : Window
    {
        public DBTools()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// 目标对象显示其XML的文本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            var lb = sender as Hyperlink;
            var content = lb.Tag;

            CommonFun.CreateXMLFile(content, "obj.xml");

            // The file is read only after CreateXMLFile returns, so the text box shows what was
            // just written.
            using(var fs= new System.IO.FileStream("obj.xml", System.IO.FileMode.Open))
            {
                var fslen = (int)fs.Length;
                byte[] heByte = new byte[fslen];
                int r = fs.Read(heByte, 0, heByte.Length);
                this.txtXML.Text = Encoding.Default.GetString(heByte);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.txtXML.Text = "";
            var dbm = DBHelper.GetDBM();
            
            if (this.cbxDB.SelectedIndex == 0)
            {
                // ToList runs the query now, so the grid's rows are already loaded when dbm is
                // closed below.
                var qList = dbm.Query<QueryModel>().ToList();
                this.dgDB.ItemsSource = qList;
            }
            else if (this.cbxDB.SelectedIndex == 1)
            {
                var sList = dbm.Query<SBBJG>().ToList();
                this.dgDB.ItemsSource = sList;
            }

            dbm.Close();
        }
    }
}
