/*
 * Turns an added-row area of a ReoGrid worksheet into contribution declaration files and uploads
 * them. Load fixes row 3 as the first added row and hooks a click handler, so column 7 of a data
 * row opens a picker that stores the chosen ZSPM code object in the cell's Tag. GetReportData
 * reads the added rows and checks them for repeated ID numbers and a valid payment year. It
 * matches each row against the registration response held in the Tag of its column-0 cell, and
 * expands the row into one entry per year. Entries with a nonzero yjfe and entries with a zero
 * yjfe go to two separate requests, each written to its own XML file. GetFileEncryption uses the
 * file items that GetReportData adds: it zips them with their cert files and a control file, then
 * writes a .dat file that UpLoad sends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using unvell.ReoGrid;
using Db4objects.Db4o;
using MelraFen.Model;
using MelraFen.Common;
using MelraFen.Model.PeopleModel.XNH.Respnose;
using MelraFen.Model.VirtualModel;
using CBXX = MelraFen.Model.VirtualModel.CBXX;
using CBXZ = MelraFen.Model.VirtualModel.CBXZ;

namespace MelraFen
{
    public class HTDetailMultSheet : HTMultSheet
    {
        /// <summary>
        /// The template path is built from the application base directory plus a fixed relative
        /// path under cellfiles, so the template must ship beside the executable.
        /// </summary>
        public override string GetFileName()
        {
            return AppDomain.CurrentDomain.BaseDirectory + "cellfiles\\城乡居民虚拟户医疗社会保险费申报模板.rgf";
        }

        /// <summary>
        /// Sets the first added row to 3 before base.Load runs, then subscribes the click handler.
        /// Calling Load twice on the same sheet subscribes the handler twice.
        /// </summary>
        public override void Load(Worksheet sheet)
        {
            this.SetControl(sheet);
            this.SetStartAddRow(3);
            base.Load(sheet);
            sheet.CellMouseUp += sheet_CellMouseUp;
        }

        /// <summary>
        /// Opens the picker only for column 7 inside the added-row range, from _startAddRow up to
        /// but excluding _endAddRow. The end is refreshed from the sheet's current row count on
        /// every click, so rows added after loading are covered.
        /// </summary>
        private void sheet_CellMouseUp(object sender, unvell.ReoGrid.Events.CellMouseEventArgs e)
        {
            Worksheet sheet = sender as Worksheet;
            this.SetEndAddRow(sheet);
            if (e.Cell != null && e.Cell.Row >= this._startAddRow && e.Cell.Row < this._endAddRow && e.Cell.Column == 7)
            {
                ZSPMWindow zspmWindow = new ZSPMWindow();
                // A cell that already shows text and carries a Tag preselects its stored code
                // object in the dialog. A cell with text but no Tag opens with nothing selected.
                if (e.Cell.Data != null && !string.IsNullOrEmpty(e.Cell.Data.ToString()) && e.Cell.Tag != null)
                {
                    zspmWindow.SelectedZSPM = e.Cell.Tag as ZSPMDMBCode;
                }
                // The cell changes only when the dialog returns true with a selection. Cancelling,
                // or confirming with nothing selected, leaves the text and Tag as they were.
                if (zspmWindow.ShowDialog() == true && zspmWindow.SelectedZSPM != null)
                {
                    // The visible text is the ZSPMMC name, while the Tag keeps the whole
                    // ZSPMDMBCode object for later reads of this cell.
                    e.Cell.Data = zspmWindow.SelectedZSPM.ZSPMMC;
                    e.Cell.Tag = zspmWindow.SelectedZSPM;
                }
            }
        }

        /// <summary>
        /// Returns at once, so this sheet has no date cells to set up.
        /// </summary>
        public override void SetDateCells()
        {
            return;
        }

        /// <summary>
        /// Clears only columns 0 through 4 of a new row to empty strings. Column 7 and its Tag are
        /// left for the picker to fill.
        /// </summary>
        public override void InitRow(Worksheet sheet, int index)
        {
            for (int j = 0; j <= 4; j++)
            {
                sheet[index, j] = "";
            }
        }

        public override void CopyFormal(Worksheet sheet)
        {
        }

        public override void Calc(Worksheet sheet)
        {
        }

        /// <summary>
        /// The end bound is exclusive and equals the sheet's row count, so every row from
        /// _startAddRow to the last sheet row counts as an added row.
        /// </summary>
        public override void SetEndAddRow(Worksheet sheet)
        {
            this._endAddRow = sheet.Rows;
        }

        public override void SetDataToSheet(Worksheet sheet, object data)
        {
            this.SetDateCells();
            DataTable rdTable = data as DataTable;
        }

        int xz = 1;

        /// <summary>
        /// Counts the DJXX entries whose SFZJHM equals the given number. It returns false only for
        /// two or more matches, so zero matches also yield true. Example: a number that appears in
        /// entries 0 and 2 gives count 2 and returns false.
        /// </summary>
        private bool isSingleDJXXFrom(string sfzjhm, XNPL_DJXX responseXNOL_DJXX)
        {
            bool falg = true;
            int count = 0;
            for (int i = 0; i < responseXNOL_DJXX.DJXX.Length; i++)
            {
                if (sfzjhm == responseXNOL_DJXX.DJXX[i].SFZJHM)
                {
                    count++;
                }
            }
            if (count>1)
            {
                return false;
            }
            return falg;
        }

        /// <summary>
        /// Returns the index of the first DJXX entry with this SFZJHM and stops at it. When nothing
        /// matches, it returns 0, the same value as a match at index 0.
        /// </summary>
        private int FromSFZHToXH(string sfzjhm, XNPL_DJXX responseXNOL_DJXX)
        {
            int xh = 0;
            for (int i = 0; i < responseXNOL_DJXX.DJXX.Length; i++)
            {
                if (sfzjhm==responseXNOL_DJXX.DJXX[i].SFZJHM)
                {
                    xh = i;
                    break;
                }
            }
            return xh;
        }


        /// <summary>
        /// Fills the DTO's code fields from the registration entry chosen by FromSFZHToXH, and
        /// returns true when that entry's ID equals the DTO's ID. Each CBXZ under each CBXX of that
        /// entry overwrites the fields, so the last pair wins. It returns false when the ID occurs
        /// more than once and any category name's first characters match either of the two fixed
        /// prefixes tested below.
        /// </summary>
        private bool SetReportValue1(sbfJfsbbmxDTO item, XNPL_DJXX responseXNOL_DJXX, Dictionary<string, object> zsDic)
        {
            bool isG = false;
            bool isX = false;
            bool xh = false;
            int s = 0;
            s = FromSFZHToXH(item.sfzjhm, responseXNOL_DJXX);
            if (responseXNOL_DJXX != null)
            {
                int djcbh_round = 0;

                // isX is set when the entry's ID appears in more than one DJXX entry.
                if (!isSingleDJXXFrom(responseXNOL_DJXX.DJXX[s].SFZJHM, responseXNOL_DJXX))
                {
                    isX = true;
                }

                DJXX item_DJXX = responseXNOL_DJXX.DJXX[s];
                for (int i = 0; i < item_DJXX.CXJM_CBXX.CBXX.Length; i++)
                {
                    CBXX item_CBXX = item_DJXX.CXJM_CBXX.CBXX[i];
                    if (item_CBXX.CXJM_CBXZ != null && item_CBXX.CXJM_CBXZ.CBXZ != null)
                    {
                        for (int j = 0; j < item_CBXX.CXJM_CBXZ.CBXZ.Length; j++)
                        {
                            // The prefix test runs only for names longer than 8 characters. A
                            // shorter name never sets isG, even if it starts with the 3-character
                            // prefix.
                            if(item_CBXX.CXJM_CBXZ.CBXZ[j].ZSZM_MC.ToString().Length>8)
                            {
                                if (item_CBXX.CXJM_CBXZ.CBXZ[j].ZSZM_MC.ToString().Substring(0, 8) == "高中以下学生儿童" || item_CBXX.CXJM_CBXZ.CBXZ[j].ZSZM_MC.ToString().Substring(0, 3)=="新生儿")
                                {
                                    isG = true;
                                }
                            }
                            

                            CBXZ item_CBXZ = item_CBXX.CXJM_CBXZ.CBXZ[j];
                            // The comparison is against the entry picked by index s, so an
                            // unmatched ID (s falls back to 0) only fills fields when entry 0
                            // happens to carry the same number.
                            if (item.sfzjhm == item_DJXX.SFZJHM)
                            {
                                item.cxjmsbbm = item_CBXX.RYBH;
                                item.zsxmDm = item_CBXZ.ZSXM_DM;
                                item.zspmDm = item_CBXZ.ZSPM_DM;
                                item.zszmDm = item_CBXZ.ZSZM_DM;
                                item.xzjdDm = item_CBXZ.JDXZ_DM;
                                // sqczDm is written from CBXZ and then again from CBXX, so the DTO
                                // ends up holding the CBXX value.
                                item.sqczDm = item_CBXZ.SQCZ_DM;
                                item.sbjbjgDm = item_CBXX.SBJBJG_DM;
                                item.sqczDm = item_CBXX.SQCZ_DM;
                                xh = true;
                            }
                            djcbh_round++;
                        }
                    }
                }
            }

            if (isG && isX)
            {
                return false;
            }

            return xh;
        }
        /// <summary>
        /// Fills the same DTO fields as the other overload, but when the ID occurs more than once
        /// it searches every DJXX entry. There it keeps only pairs whose category name agrees with
        /// the DTO's current zszmDm. Any exception passes out unchanged through the catch. It
        /// returns true once any entry with the DTO's ID supplied values.
        /// </summary>
        private bool SetReportValue1(sbfJfsbbmxDTO item, XNPL_DJXX responseXNOL_DJXX, Dictionary<string, object> zsDic,string zszm)
        {
            try
            {
                int s = 0;
                s = FromSFZHToXH(item.sfzjhm, responseXNOL_DJXX);//是否是到第几条数据
                bool flagSc = isSingleDJXXFrom(item.sfzjhm, responseXNOL_DJXX);

                bool flag = false;
                // With a single or absent occurrence, only the entry at index s is read. No
                // category comparison is made, and the last CBXZ of that entry wins.
                if (flagSc)
                {
                    if (responseXNOL_DJXX != null)
                    {
                        int djcbh_round = 0;
                        DJXX item_DJXX = responseXNOL_DJXX.DJXX[s];
                        if (item_DJXX.CXJM_CBXX != null && item_DJXX.CXJM_CBXX.CBXX != null)
                        {
                            for (int i = 0; i < item_DJXX.CXJM_CBXX.CBXX.Length; i++)
                            {
                                CBXX item_CBXX = item_DJXX.CXJM_CBXX.CBXX[i];
                                if (item_CBXX.CXJM_CBXZ != null && item_CBXX.CXJM_CBXZ.CBXZ != null)
                                {
                                    for (int j = 0; j < item_CBXX.CXJM_CBXZ.CBXZ.Length; j++)
                                    {
                                        CBXZ item_CBXZ = item_CBXX.CXJM_CBXZ.CBXZ[j];
                                        if (item.sfzjhm == item_DJXX.SFZJHM)
                                        {
                                            item.cxjmsbbm = item_CBXX.RYBH;
                                            item.zsxmDm = item_CBXZ.ZSXM_DM;
                                            item.zspmDm = item_CBXZ.ZSPM_DM;
                                            item.zszmDm = item_CBXZ.ZSZM_DM;
                                            item.xzjdDm = item_CBXZ.JDXZ_DM;
                                            item.sqczDm = item_CBXZ.SQCZ_DM;
                                            item.sbjbjgDm = item_CBXX.SBJBJG_DM;
                                            item.sqczDm = item_CBXX.SQCZ_DM;
                                            flag = true;
                                        }
                                        djcbh_round++;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (responseXNOL_DJXX != null)
                    {
                        // The DTO's category text is copied before the loops because matching
                        // pairs overwrite item.zszmDm. Every later comparison therefore uses the
                        // value the row started with.
                        string zszm4 = item.zszmDm.ToString();
                        int djcbh_round = 0;
                        for (int z = 0; z < responseXNOL_DJXX.DJXX.Length; z++)
                        {
                            DJXX item_DJXX = responseXNOL_DJXX.DJXX[z];
                            if (item_DJXX.CXJM_CBXX != null && item_DJXX.CXJM_CBXX.CBXX != null)
                            {
                                for (int i = 0; i < item_DJXX.CXJM_CBXX.CBXX.Length; i++)
                                {
                                    CBXX item_CBXX = item_DJXX.CXJM_CBXX.CBXX[i];
                                    if (item_CBXX.CXJM_CBXZ != null && item_CBXX.CXJM_CBXZ.CBXZ != null)
                                    {
                                        for (int j = 0; j < item_CBXX.CXJM_CBXZ.CBXZ.Length; j++)
                                        {
                                            // The comparison length depends on both names. If both
                                            // are longer than 8 characters, the first 8 must
                                            // agree. Otherwise, if both have at least 3, the first
                                            // 3 must agree. Otherwise the whole names must be
                                            // equal. Example: two names of 10 and 5 characters
                                            // fall to the 3-character rule.
                                            if(item_CBXX.CXJM_CBXZ.CBXZ[j].ZSZM_MC.ToString().Length>8 && zszm4.Length>8)
                                            {
                                                if (item_CBXX.CXJM_CBXZ.CBXZ[j].ZSZM_MC.ToString().Substring(0,8)!=zszm4.Trim().Substring(0,8))
                                                {
                                                    // A mismatch leaves the CBXZ loop for this CBXX, so
                                                    // later CBXZ entries under the same CBXX are not
                                                    // checked. The search goes on with the next CBXX.
                                                    break;
                                                }
                                            }
                                            else if(item_CBXX.CXJM_CBXZ.CBXZ[j].ZSZM_MC.ToString().Length>=3 && zszm4.Length>=3)
                                            {
                                                if (item_CBXX.CXJM_CBXZ.CBXZ[j].ZSZM_MC.ToString().Substring(0, 3) != zszm4.Trim().Substring(0, 3))
                                                {
                                                    break;
                                                }
                                            }
                                            else { 
                                            if (item_CBXX.CXJM_CBXZ.CBXZ[j].ZSZM_MC.ToString() != zszm4.Trim().ToString())
                                            {
                                                break;
                                            }
                                            }



                                            CBXZ item_CBXZ = item_CBXX.CXJM_CBXZ.CBXZ[j];
                                            // Pairs that pass the category test under entries with
                                            // a different ID number are walked but change nothing.
                                            if (item.sfzjhm == item_DJXX.SFZJHM)
                                            {
                                                item.cxjmsbbm = item_CBXX.RYBH;
                                                item.zsxmDm = item_CBXZ.ZSXM_DM;
                                                item.zspmDm = item_CBXZ.ZSPM_DM;
                                                item.zszmDm = item_CBXZ.ZSZM_DM;
                                                item.xzjdDm = item_CBXZ.JDXZ_DM;
                                                item.sqczDm = item_CBXZ.SQCZ_DM;
                                                item.sbjbjgDm = item_CBXX.SBJBJG_DM;
                                                item.sqczDm = item_CBXX.SQCZ_DM;
                                                flag = true;
                                            }
                                            djcbh_round++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                return flag;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Scans every DJXX entry in the response and copies codes from each CBXZ under an entry
        /// whose ID equals the DTO's. The last such pair wins. isX here means the response holds
        /// more than one DJXX entry, whatever their IDs. isG needs a category name exactly equal to
        /// one of the two full texts. When both are set, it returns false even if a match filled
        /// the fields.
        /// </summary>
        private bool SetReportValue(sbfJfsbbmxDTO item, QUERY_XNPLCXJM_DJXX_Respnose_V1_0 response, Dictionary<string, object> zsDic)
        {
            bool isG = false;
            bool isX = false;
            bool xh = false;
            if (response.XNPL_DJXX != null && response.XNPL_DJXX.DJXX != null)
            {
                int djcbh_round = 0;

                if (response.XNPL_DJXX.DJXX.Length > 1)
                {
                    isX = true;
                }
                for (int i = 0; i < response.XNPL_DJXX.DJXX.Length; i++)
                {
                    DJXX item_DJXX = response.XNPL_DJXX.DJXX[i];
                    if (item_DJXX.CXJM_CBXX != null && item_DJXX.CXJM_CBXX.CBXX != null)
                    {
                        for (int j = 0; j < item_DJXX.CXJM_CBXX.CBXX.Length; j++)
                        {
                            CBXX item_CBXX = item_DJXX.CXJM_CBXX.CBXX[j];
                            if (item_CBXX.CXJM_CBXZ != null && item_CBXX.CXJM_CBXZ.CBXZ != null)
                            {
                                for (int z = 0; z < item_CBXX.CXJM_CBXZ.CBXZ.Length; z++)
                                {
                                    if(item_CBXX.CXJM_CBXZ.CBXZ[z].ZSZM_MC.ToString().Length>8)
                                    {
                                        if (item_CBXX.CXJM_CBXZ.CBXZ[z].ZSZM_MC == "高中以下学生儿童,一般人员" || item_CBXX.CXJM_CBXZ.CBXZ[z].ZSZM_MC == "新生儿,一般人员")
                                        {
                                            isG = true;
                                        }
                                    }
                                   

                                    CBXZ item_CBXZ = item_CBXX.CXJM_CBXZ.CBXZ[z];
                                    if (item.sfzjhm == item_DJXX.SFZJHM)
                                    {
                                        item.cxjmsbbm = item_CBXX.RYBH;
                                        item.zsxmDm = item_CBXZ.ZSXM_DM;
                                        item.zspmDm = item_CBXZ.ZSPM_DM;
                                        item.zszmDm = item_CBXZ.ZSZM_DM;
                                        item.xzjdDm = item_CBXZ.JDXZ_DM;
                                        item.sqczDm = item_CBXZ.SQCZ_DM;
                                        item.sbjbjgDm = item_CBXX.SBJBJG_DM;
                                        item.sqczDm = item_CBXX.SQCZ_DM;
                                        xh = true;
                                    }
                                    djcbh_round++;
                                }
                            }
                        }
                    }
                }
            }

            if (isG && isX)
            {
                return false;
            }

            return xh;
        }
        /// <summary>
        /// Like the other overload, but each CBXZ list is read only while its ZSZM_MC equals zspmdm
        /// exactly. The first non-equal name ends that list, so pairs after it are skipped even
        /// when they would match.
        /// </summary>
        private bool SetReportValue(sbfJfsbbmxDTO item, QUERY_XNPLCXJM_DJXX_Respnose_V1_0 response, Dictionary<string, object> zsDic,string zspmdm)
        {
            bool xh = false;
            if (response.XNPL_DJXX != null && response.XNPL_DJXX.DJXX != null)
            {
                int djcbh_round = 0;
                for (int i = 0; i < response.XNPL_DJXX.DJXX.Length; i++)
                {
                    DJXX item_DJXX = response.XNPL_DJXX.DJXX[i];

                    if (item_DJXX.CXJM_CBXX != null && item_DJXX.CXJM_CBXX.CBXX != null)
                    {
                        for (int j = 0; j < item_DJXX.CXJM_CBXX.CBXX.Length; j++)
                        {
                            CBXX item_CBXX = item_DJXX.CXJM_CBXX.CBXX[j];
                            if (item_CBXX.CXJM_CBXZ != null && item_CBXX.CXJM_CBXZ.CBXZ != null)
                            {
                                for (int z = 0; z < item_CBXX.CXJM_CBXZ.CBXZ.Length; z++)
                                {
                                    if(item_CBXX.CXJM_CBXZ.CBXZ[z].ZSZM_MC!=zspmdm)
                                    {
                                        break;
                                    }
                                    CBXZ item_CBXZ = item_CBXX.CXJM_CBXZ.CBXZ[z];
                                    if (item.sfzjhm == item_DJXX.SFZJHM)
                                    {
                                        item.cxjmsbbm = item_CBXX.RYBH;
                                        item.zsxmDm = item_CBXZ.ZSXM_DM;
                                        item.zspmDm = item_CBXZ.ZSPM_DM;
                                        item.zszmDm = item_CBXZ.ZSZM_DM;
                                        item.xzjdDm = item_CBXZ.JDXZ_DM;
                                        item.sqczDm = item_CBXZ.SQCZ_DM;
                                        item.sbjbjgDm = item_CBXX.SBJBJG_DM;
                                        item.sqczDm = item_CBXX.SQCZ_DM;
                                        xh = true;
                                    }
                                    djcbh_round++;
                                }
                            }
                        }
                    }
                }
            }
            return xh;
        }

        /// <summary>
        /// Fills a zero-amount entry from every CBXZ under a DJXX entry whose ID equals
        /// item1.SFZJHM, taking registration, social insurance and code fields. The last qualifying
        /// pair wins. When zszm is non-empty, a pair whose trimmed first 3 characters differ from
        /// it ends that CBXZ list. A name shorter than 3 characters makes Substring throw.
        /// </summary>
        private bool SetReportValueLSB(MelraFen.Model.VirtualModel_LSB.sbfJfsbbmxDTO item1, QUERY_XNPLCXJM_DJXX_Respnose_V1_0 response, Dictionary<string, object> zsDic, string zszm)
        {
            bool flag = false;
            if (response.XNPL_DJXX != null && response.XNPL_DJXX.DJXX != null)
            {
                int djcbh_round = 0;
                for (int i = 0; i < response.XNPL_DJXX.DJXX.Length; i++)
                {
                    DJXX item_DJXX = response.XNPL_DJXX.DJXX[i];

                    if (item_DJXX.CXJM_CBXX != null && item_DJXX.CXJM_CBXX.CBXX != null)
                    {
                        for (int j = 0; j < item_DJXX.CXJM_CBXX.CBXX.Length; j++)
                        {
                            CBXX item_CBXX = item_DJXX.CXJM_CBXX.CBXX[j];
                            if (item_CBXX.CXJM_CBXZ != null && item_CBXX.CXJM_CBXZ.CBXZ != null)
                            {
                                for (int z = 0; z < item_CBXX.CXJM_CBXZ.CBXZ.Length; z++)
                                {
                                    CBXZ item_CBXZ = item_CBXX.CXJM_CBXZ.CBXZ[z];
                                    if (item1.SFZJHM == item_DJXX.SFZJHM)
                                    {
                                        if (!string.IsNullOrEmpty(zszm))
                                        {
                                            if (zszm.Trim().Substring(0, 3) != item_CBXZ.ZSZM_MC.Trim().Substring(0, 3))
                                            {
                                                break;
                                            }
                                        }
                                        
                                        item1.CBRYTSLB_DM = item_CBXZ.CBRYTSLB_DM;
                                        item1.DJXH = item_DJXX.DJXH;
                                        item1.JFRSBH = item_DJXX.JFRSBH;
                                        item1.JFRMC = item_DJXX.XM;
                                        item1.SFZJLX_DM = item_DJXX.SFZJLX;
                                        // SFZJHM is rewritten with the same value it was matched
                                        // on, while the other fields replace whatever the caller
                                        // had set.
                                        item1.SFZJHM = item_DJXX.SFZJHM;
                                        item1.SBBH = item_CBXX.RYBH;
                                        item1.SBJBJG_DM = item_CBXX.SBJBJG_DM;
                                        item1.XZQH_DM = item_CBXX.SSXZQH_DM;
                                        item1.SBHM = item_CBXX.SBHM;
                                        item1.ZSXM_DM = item_CBXZ.ZSXM_DM;
                                        item1.ZSPM_DM = item_CBXZ.ZSPM_DM;
                                        item1.ZSZM_DM = item_CBXZ.ZSZM_DM;
                                        item1.JDXZ_DM = item_CBXZ.JDXZ_DM;
                                        item1.SQCZ_DM = item_CBXZ.SQCZ_DM;
                                        item1.TCQ_BM = item_CBXZ.TCQ_BM;
                                        flag = true;
                                    }
                                    djcbh_round++;
                                }
                            }
                        }
                    }
                }
            }
            return flag;
        }
        /// <summary>
        /// The same fill as the category-filtered overload with no name test, so every CBXZ under a
        /// matching entry is applied in turn.
        /// </summary>
        private bool SetReportValueLSB(MelraFen.Model.VirtualModel_LSB.sbfJfsbbmxDTO item1, QUERY_XNPLCXJM_DJXX_Respnose_V1_0 response, Dictionary<string, object> zsDic)
        {
            bool flag = false;
            if (response.XNPL_DJXX != null && response.XNPL_DJXX.DJXX != null)
            {
                int djcbh_round = 0;
                    for (int i = 0; i < response.XNPL_DJXX.DJXX.Length; i++)
                    {
                        DJXX item_DJXX = response.XNPL_DJXX.DJXX[i];

                        if (item_DJXX.CXJM_CBXX != null && item_DJXX.CXJM_CBXX.CBXX != null)
                        {
                            for (int j = 0; j < item_DJXX.CXJM_CBXX.CBXX.Length; j++)
                            {
                                CBXX item_CBXX = item_DJXX.CXJM_CBXX.CBXX[j];
                                if (item_CBXX.CXJM_CBXZ != null && item_CBXX.CXJM_CBXZ.CBXZ != null)
                                {
                                    for (int z = 0; z < item_CBXX.CXJM_CBXZ.CBXZ.Length; z++)
                                    {
                                        CBXZ item_CBXZ = item_CBXX.CXJM_CBXZ.CBXZ[z];
                                        if (item1.SFZJHM == item_DJXX.SFZJHM)
                                        {
                                            item1.CBRYTSLB_DM = item_CBXZ.CBRYTSLB_DM;
                                            item1.DJXH = item_DJXX.DJXH;
                                            item1.JFRSBH = item_DJXX.JFRSBH;
                                            item1.JFRMC = item_DJXX.XM;
                                            item1.SFZJLX_DM = item_DJXX.SFZJLX;
                                            item1.SFZJHM = item_DJXX.SFZJHM;
                                            item1.SBBH = item_CBXX.RYBH;
                                            item1.SBJBJG_DM = item_CBXX.SBJBJG_DM;
                                            item1.XZQH_DM = item_CBXX.SSXZQH_DM;
                                            item1.SBHM = item_CBXX.SBHM;
                                            item1.ZSXM_DM = item_CBXZ.ZSXM_DM;
                                            item1.ZSPM_DM = item_CBXZ.ZSPM_DM;
                                            item1.ZSZM_DM = item_CBXZ.ZSZM_DM;
                                            item1.JDXZ_DM = item_CBXZ.JDXZ_DM;
                                            item1.SQCZ_DM = item_CBXZ.SQCZ_DM;
                                            item1.TCQ_BM = item_CBXZ.TCQ_BM;
                                            flag = true;
                                        }
                                        djcbh_round++;
                                    }
                                }
                            }
                        }

                    }
            }
            return flag;
        }

        /// <summary>
        /// Builds the two declaration requests from the sheet and writes their XML files. Each
        /// failed check sets upload.Result to false with a message, and the later stages run only
        /// while Result stays true. The steps are: cached response lookup, ID and duplicate checks,
        /// year check, row matching with year expansion, the 8000-entry limit, and file writing.
        /// </summary>
        public override UpLoadFiles GetReportData(Worksheet sheet, UpLoadFiles upload)
        {
            QUERY_XNH_Respnose_V1_0 response = null;
            IList<QueryModel> all = null;
            IObjectContainer oC = DBHelper.GetDBM();
            // Only the first cached record for this taxpayer and interface is used. response stays
            // null when none exists, and the declaration then stops with a message.
            all = oC.Query<QueryModel>(delegate(QueryModel s) { return s.Nsrsbh == upload.Nsrsbh && s.InterfaceName == "QUERY_SBF_DJXX:XNH"; }).ToList();

            if (all.Count > 0)
            {
                response = all[0].Data as QUERY_XNH_Respnose_V1_0;
            }

            // The container is closed before the null test, so it is released on both the error
            // path and the normal path.
            oC.Close();
            if (response == null)
            {
                upload.Result = false;
                upload.Error = "信息获取出现问题，请重新获取信息";
                return upload;
            }
             upload.Sbbdm ="12704";
            upload.SbbdmList = new List<string>();
            upload.SbbdmList.Add("12704001");
            upload.ControlFile.Nsrsbh = upload.Nsrsbh;

            // item gathers entries with a nonzero yjfe and lsb gathers entries with a zero yjfe.
            // Both take upload.Djxh and the tax office code from the cached response's XNH_RDXX.
            SbfCxjmxnhRcSbYzxxBcRequest item = new SbfCxjmxnhRcSbYzxxBcRequest();
            item.cxjmxnhdjxh = upload.Djxh;
            item.zgswjgDm = response.XNH_RDXX.ZGSWJG_DM;
            item.jfrlxDm = "5";
            item.sbfsDm = "32";
            item.sbsxDm = "0101";
            item.yzpzzlDm = "BDA0611049";
            item.bz = "";

            MelraFen.Model.VirtualModel_LSB.SbfCxjmxnhRcSbYzxxBcRequest lsb = new MelraFen.Model.VirtualModel_LSB.SbfCxjmxnhRcSbYzxxBcRequest();
            lsb.XNHDJXH = upload.Djxh;
            lsb.ZGSWJG_DM = response.XNH_RDXX.ZGSWJG_DM;
            lsb.JFRLX_DM = "5";
            lsb.YZPZZL_DM = "BDA0611049";
            lsb.SBYWXTBM = "1200000101";
            lsb.sbfJfsbbmxList = new MelraFen.Model.VirtualModel_LSB.sbfJfsbbmxList();

            List<Dictionary<string, Object>> dynamicValues = this.GetDynamicValues(sheet);

            SaveModel<MelraFen.Model.VirtualModel.sbfJfsbbmxList, MelraFen.Model.VirtualModel.sbfJfsbbmxDTO> saveModel = new SaveModel<MelraFen.Model.VirtualModel.sbfJfsbbmxList, MelraFen.Model.VirtualModel.sbfJfsbbmxDTO>();
            // SaveModel turns the row dictionaries into the DTO array that item carries until the
            // expanded list replaces it further down.
            saveModel.SetList(dynamicValues, "sbfJfsbbmxDTO", false);


            Dictionary<string, Object> fixedValues = this.GetFixedValues(sheet);

            item.sbfJfsbbmxList = saveModel.GetModel();
            // Maps each row's ID number to its xz text. The expansion loop later reads this as the
            // number of consecutive years to declare.
            Dictionary<string, string> sfzCount = new Dictionary<string, string>();
            for (int i = 0; i < dynamicValues.Count; i++)
            {
                var item1 = dynamicValues[i];
                String sfzjhmTemp = string.Empty;
                string xzTemp = string.Empty;
                foreach (string key in item1.Keys)
                {
                    if(key == "sfzjhm") {
                    sfzjhmTemp = item1[key].ToString();
                    }
                    else if(key=="xz")
                    { 
                    // A missing or blank xz counts as "1", so such a row yields one year.
                    if (item1[key] != null)
                    {
                        if (!string.IsNullOrEmpty(item1[key].ToString()))
                        {
                            xzTemp = item1[key].ToString();
                        }
                        else {
                            xzTemp ="1";
                        }
                    }
                    else {
                        xzTemp ="1";
                    }
                    }
                }

                // The first repeated ID stops the scan with an error naming that number. Example:
                // rows with IDs A, B, A fail on the third row, and CheckDataCommon is not called
                // for it.
                if (sfzCount.ContainsKey(sfzjhmTemp))
                {
                    upload.Result = false;
                    upload.Error = sfzjhmTemp + " 身份证件号码重复";
                    break;
                }
                else {
                    sfzCount.Add(sfzjhmTemp,xzTemp);
                }

                // Called with the 1-based row position for every row that passed the duplicate
                // check.
                CommonFun.CheckDataCommon(upload, item1, i + 1);
            }

            if (upload.Result)
            {
                // The year must be present, non-empty and an integer. It must also equal the year
                // of the service time stored in the first added row's Tag, or that year plus one.
                // A service time in year Y accepts only Y or Y+1.
                if (fixedValues["jfnd"] == null)
                {
                    upload.Result = false;
                    upload.Error = "请填写缴费年度";
                }
                else
                {
                    if (string.IsNullOrEmpty(fixedValues["jfnd"].ToString()))
                    {
                        upload.Result = false;
                        upload.Error = "请填写缴费年度";
                    }
                    else
                    {
                        int jfndint = 0;
                        if (int.TryParse(fixedValues["jfnd"].ToString(), out jfndint))
                        {
                            String fwqsj = string.Empty;
                            // Only the first added row's column-0 Tag supplies the service time.
                            // An absent Tag leaves fwqsj empty and produces the error below.
                            Cell cell_fwqsj = sheet.GetCell(new CellPosition(_startAddRow, 0));
                            if (cell_fwqsj != null)
                            {
                                if (cell_fwqsj.Tag != null)
                                {
                                    QUERY_XNPLCXJM_DJXX_Respnose_V1_0 rowRegistration = cell_fwqsj.Tag as QUERY_XNPLCXJM_DJXX_Respnose_V1_0;
                                    fwqsj = rowRegistration.FWQSJ;
                                }
                            }
                            if (!string.IsNullOrEmpty(fwqsj))
                            {
                                IFormatProvider provide = new System.Globalization.CultureInfo("zh-CN", true);
                                // A FWQSJ value not in yyyyMMdd form makes ParseExact throw out of
                                // this method.
                                DateTime tempTime = DateTime.ParseExact(fwqsj, "yyyyMMdd", provide);
                                int nf = tempTime.Year;
                                if (jfndint != nf && jfndint != (nf + 1))
                                {
                                    upload.Result = false;
                                    upload.Error = "请正确填写缴费年度";
                                }
                            }
                            else
                            {
                                upload.Result = false;
                                upload.Error = "信息获取出现问题，请重新获取信息（服务器获取时间为空）";
                            }
                        }
                        else
                        {
                            upload.Result = false;
                            upload.Error = "年度请输入数字类型";
                        }
                    }
                }
            }

            List<MelraFen.Model.VirtualModel.sbfJfsbbmxDTO> list = new List<MelraFen.Model.VirtualModel.sbfJfsbbmxDTO>();
           
            List<MelraFen.Model.VirtualModel_LSB.sbfJfsbbmxDTO> list1 = new List<MelraFen.Model.VirtualModel_LSB.sbfJfsbbmxDTO>();

            if (upload.Result)
            {
                // i is the row offset from _startAddRow and rises only after a row is matched. i1
                // and i2 number the entries of the nonzero and zero lists separately, each
                // starting at 1.
                int i = 0;
                int i1 = 0;
                int i2 = 0;
                foreach (MelraFen.Model.VirtualModel.sbfJfsbbmxDTO item1 in item.sbfJfsbbmxList.sbfJfsbbmxDTO)
                {
                    String zszm = string.Empty;
                    if (item1.zszmDm != null)
                    {
                        zszm = item1.zszmDm;
                    }

                    // A row whose first cell has no Tag stops the declaration with a message, so
                    // sheet rows and DTO order stay lined up.
                    Cell rowTagCell = sheet.GetCell(new CellPosition(_startAddRow + i, 0));
                    if (rowTagCell == null || rowTagCell.Tag == null)
                    {
                        upload.Result = false;
                        upload.Error = "信息获取出现问题，请重新获取信息";
                        break;
                    }
                    if (rowTagCell != null)
                    {
                        if (rowTagCell.Tag != null)
                        {
                            QUERY_XNPLCXJM_DJXX_Respnose_V1_0 rowRegistration = rowTagCell.Tag as QUERY_XNPLCXJM_DJXX_Respnose_V1_0;
                            item1.jhsx = "00";
                            bool flag = false;
                            if (string.IsNullOrEmpty(zszm))
                            {
                                // With no category text, the overload that uses only the ID lookup
                                // is chosen.
                                flag = SetReportValue1(item1, rowRegistration.XNPL_DJXX, fixedValues);
                            }
                            else
                            {
                                // The category-aware overload is chosen when the text equals
                                // either full category string or starts with either 3-character
                                // prefix. Any other non-empty text uses the plain overload. Text
                                // shorter than 3 characters makes Substring throw here.
                                if (zszm.Trim() == "高中以下学生儿童,一般人员" || zszm.Trim() == "新生儿,一般人员" || zszm.Trim().ToString().Substring(0, 3)=="高中以" || zszm.Trim().ToString().Substring(0, 3)=="新生儿")
                                {
                                    flag = SetReportValue1(item1, rowRegistration.XNPL_DJXX, fixedValues, zszm);
                                }
                                else {
                                    flag = SetReportValue1(item1, rowRegistration.XNPL_DJXX, fixedValues);
                                }
                            }

                            if (!flag)
                            {
                                upload.Result = false;
                                upload.Error = "未能匹配上虚拟户明细信息，请核对完成后重新上传";
                                break;
                            }

                            item1.jfnd = fixedValues["jfnd"].ToString();

                            int int_nd = 1;
                            // sfzCount holds every row's ID from the first pass, so this finds the
                            // row's xz. Text that is not an integer falls back to one year.
                            if (!int.TryParse(sfzCount[item1.sfzjhm],out int_nd)) {
                                int_nd = 1;
                            }

                            // Emits one entry per year, counting up from the entered year.
                            // Example: jfnd N with xz 3 gives entries for N, N+1 and N+2, each
                            // numbered by its own list's counter. An xz of 0 or less emits nothing
                            // for the row.
                            for (int z = 0; z < int_nd; z++)
                            {
                                // A nonzero yjfe goes to the regular request list, with the codes
                                // filled by SetReportValue1 copied over.
                                if (item1.yjfe != 0)
                                {
                                    MelraFen.Model.VirtualModel.sbfJfsbbmxDTO newItem = new MelraFen.Model.VirtualModel.sbfJfsbbmxDTO();
                                    newItem.jfmxxh = (i1 + 1).ToString();
                                    newItem.sfzjhm = item1.sfzjhm;
                                    newItem.cxjmsbbm = item1.cxjmsbbm;
                                    newItem.jhsx = item1.jhsx;
                                    newItem.sbjbjgDm = item1.sbjbjgDm;
                                    newItem.sqczDm = item1.sqczDm;
                                    newItem.xzjdDm = item1.xzjdDm;
                                    newItem.yjfe = item1.yjfe;
                                    newItem.zspmDm = item1.zspmDm;
                                    newItem.zsxmDm = item1.zsxmDm;
                                    newItem.zszmDm = item1.zszmDm;
                                    newItem.jfnd = (int.Parse(item1.jfnd) + z).ToString();
                                    list.Add(newItem);
                                    i1++;
                                }
                                else
                                {
                                    // A zero yjfe goes to the zero-amount list. Its period runs
                                    // from 0101 to 1231 of the entry's year, and its tax office
                                    // code comes from the cached response's DJ_SBF.
                                    MelraFen.Model.VirtualModel_LSB.sbfJfsbbmxDTO newItem = new MelraFen.Model.VirtualModel_LSB.sbfJfsbbmxDTO();
                                    newItem.JFMXXH = (i2 + 1).ToString();
                                    newItem.SBBH = item1.cxjmsbbm;
                                    newItem.JFND = (int.Parse(item1.jfnd) + z).ToString();
                                    newItem.YJFE = item1.yjfe;
                                    newItem.SBJBJG_DM = item1.sbjbjgDm;
                                    newItem.SFZJHM = item1.sfzjhm;
                                    newItem.SSSQ_Q = newItem.JFND + "0101";
                                    newItem.SSSQ_Z = newItem.JFND + "1231";
                                    newItem.ZSXM_DM = item1.zsxmDm;
                                    newItem.ZSPM_DM = item1.zspmDm;
                                    newItem.ZSZM_DM = item1.zszmDm;
                                    newItem.ZGSWKS_DM = response.DJ_SBF.ZGSWSKFJ_DM;
                                    newItem.XZLX_DM = "390";
                                    // SetReportValueLSB receives the whole row registration
                                    // response, not just its XNPL_DJXX part, and fills the
                                    // remaining registration fields.
                                    flag = SetReportValueLSB(newItem, rowRegistration, fixedValues, zszm);
                                    if (!flag)
                                    {
                                        upload.Result = false;
                                        upload.Error = "未能匹配上虚拟户明细信息，请核对完成后重新上传（零申报）";
                                        // This break leaves only the year loop. Result stays
                                        // false, so no files are written even though later rows
                                        // are still visited.
                                        break;
                                    }
                                    list1.Add(newItem);
                                    i2++;
                                }
                            }
                            i++;
                        }
                    }
                }
                // Both arrays are replaced by the expanded entries, so the sheet DTOs themselves
                // are not serialized.
                item.sbfJfsbbmxList.sbfJfsbbmxDTO = list.ToArray();
                lsb.sbfJfsbbmxList.sbfJfsbbmxDTO = list1.ToArray();
                // The limit applies to the combined count of both lists after year expansion.
                if (list.Count + list1.Count > 8000)
                {
                    upload.Result = false;
                    upload.Error = "单次申报最多八千条。(提示校验)";
                }
            }

            if (upload.Result)
            {
                if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + upload.DirName))
                {
                    System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + upload.DirName);
                }
                // The regular file is written only when that list has entries, and it then takes
                // index 0.
                if (item.sbfJfsbbmxList != null && item.sbfJfsbbmxList.sbfJfsbbmxDTO.Length > 0)
                {
                    upload.ControlFile.FileItems.Add(new UpLoadFileItem());
                    upload.ControlFile.FileItems[0].XmlFile = string.Format("SBFXNH_{0}_{1}.xml", upload.Nsrsbh, DateTime.Now.ToString("yyyyMM"));
                    MelraFen.Common.CommonFun.CreateXMLFileByUTF8(item,AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.ControlFile.FileItems[0].XmlFile);
                }
                if (lsb.sbfJfsbbmxList != null && lsb.sbfJfsbbmxList.sbfJfsbbmxDTO.Length > 0)
                {
                    upload.ControlFile.FileItems.Add(new UpLoadFileItem());
                    // A count of 1 means the zero-amount file is the only item, so it takes index
                    // 0. Otherwise it follows the regular file at index 1.
                    if (upload.ControlFile.FileItems.Count == 1)
                    {
                        upload.ControlFile.FileItems[0].XmlFile = string.Format("SBFXNHLSB_{0}_{1}.xml", upload.Nsrsbh, DateTime.Now.ToString("yyyyMM"));
                        MelraFen.Common.CommonFun.CreateXMLFileByUTF8(lsb, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.ControlFile.FileItems[0].XmlFile);
                    }
                    else {
                        upload.ControlFile.FileItems[1].XmlFile = string.Format("SBFXNHLSB_{0}_{1}.xml", upload.Nsrsbh, DateTime.Now.ToString("yyyyMM"));
                        MelraFen.Common.CommonFun.CreateXMLFileByUTF8(lsb, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.ControlFile.FileItems[1].XmlFile);
                    }
                }

                // XMLVirtualBuilder is run on index 0 whichever file it is, then on index 1 when
                // two files exist.
                XMLBaseBuilder XmlObj = new XMLVirtualBuilder(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.ControlFile.FileItems[0].XmlFile);

                XmlObj.Save();

                if (upload.ControlFile.FileItems.Count >= 2)
                {
                    XmlObj = new XMLVirtualBuilder(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.ControlFile.FileItems[1].XmlFile);
                    XmlObj.Save();
                }

                upload.Result = true;
            }

            return upload;
        }

        public override UpLoadFiles GetFileEncryption(UpLoadFiles upload)
        {
            #region 加密
            String[] versions = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString().Split('.');
            String version = string.Format("{0:00}.{1:00}.{2:00}{3:00}", Convert.ToInt32(versions[0]), Convert.ToInt32(versions[1]), Convert.ToInt32(versions[2]), Convert.ToInt32(versions[3]));
            String secret_key = CAHelper.getKey();
            if (string.IsNullOrEmpty(secret_key))
            {
                upload.Result = false;
                upload.Error = "获取key失败";
                return upload;
            }

            String cerPath = "";
            // The certificate file is read from the base directory. The envelope is produced from
            // its text and the key returned by CAHelper.getKey.
            cerPath = AppDomain.CurrentDomain.BaseDirectory + "\\" + "tjsw_zsnew.cer";
            String cer_text = EncryptHelper.GetCertFromCerFile(cerPath);
            String envelope = CAHelper.envelope(cer_text, secret_key);
            if (string.IsNullOrEmpty(envelope))
            {
                upload.Result = false;
                upload.Error = "公钥加信封失败";
                return upload;
            }


            // The header is the taxpayer number left-padded with zeros to 22 characters, then the
            // packed version, then the envelope between || separators.
            String key = upload.ControlFile.Nsrsbh.PadLeft(22, '0') + version + "||" + envelope + "||";

            String zipname = upload.Filename.Replace(".xml", ".zip");
            ArrayList fls = new ArrayList();
            // Every XML file gets a cert file named after it with .xml replaced by _CERT.cert.
            // Both paths go into the archive list.
            foreach (UpLoadFileItem item in upload.ControlFile.FileItems)
            {
                CAHelper.writeCertFile(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + item.XmlFile);
                item.CertFile = item.XmlFile.Replace(".xml", "_CERT.cert");
                fls.Add(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + item.XmlFile);
                fls.Add(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + item.CertFile);
            }

            // CreateControl writes CONTROL.xml into the upload directory, and that file is added
            // last to the archive.
            RequestXmlWriter.CreateControl(upload);
            fls.Add(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + "CONTROL.xml");

            String reStr = String.Empty;
            if (!ZipHelper.ZipFile(AppDomain.CurrentDomain.BaseDirectory + upload.DirName,
                    fls,
                    AppDomain.CurrentDomain.BaseDirectory + upload.DirName + zipname, ref reStr))
            {
                upload.Result = false;
                upload.Error = "文件压缩失败";
                return upload;
            }

            String datname = zipname.Replace(".zip", ".dat");
            // The zip file and key go to dsekey_byte_ca, and its bytes are saved both as a
            // _dec.xml file and after the header in the .dat file.
            byte[] key_en_def_str = CAHelper.dsekey_byte_ca(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + zipname, secret_key);
            byte[] key_byte = System.Text.Encoding.Default.GetBytes(key);

            string satempstr = upload.Filename.Replace(".xml", "_dec.xml");
            using (System.IO.FileStream fs17 = new System.IO.FileStream(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + satempstr, System.IO.FileMode.Create))
            {
                fs17.Write(key_en_def_str, 0, key_en_def_str.Length);
            }

            String tmpCertPath1 = CAHelper.writeCertFile(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + satempstr);
            byte[] tmp_pfx1 = EncryptHelper.GetCertFromCerFileToByte(tmpCertPath1);

            using (System.IO.FileStream fs26 = new System.IO.FileStream(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + datname, System.IO.FileMode.Create))
            {
                // The .dat file holds the header encoded with Encoding.Default, followed directly
                // by the bytes from dsekey_byte_ca.
                fs26.Write(key_byte, 0, key_byte.Length); fs26.Write(key_en_def_str, 0, key_en_def_str.Length);
            }

            // From here on, upload.Filename names the .dat file instead of the original .xml name.
            upload.Filename = datname;
            upload.Result = true;

            #endregion
            return upload;
        }

        public override UpLoadFiles UpLoad(UpLoadFiles upload)
        {
            // The HttpHelper is disposed right after GetFromServer returns. Result is then set to
            // true before the base class's UpLoad continues with the same upload object.
            using (HttpHelper httpObj = new HttpHelper("虚拟户申报接口", upload))
            {
                httpObj.GetFromServer();
            }

            upload.Result = true;
            return base.UpLoad(upload);
        }
    }
}
