/*
 * Exposes warehouse, routing, site-data, updater, upload and label operations as ASMX web methods
 * on the partial WebServiceEx class. Most methods are thin wrappers: each builds a fresh entity or
 * manager object and delegates to it, and the wrapped ones log any exception before rethrowing it.
 * The three label methods share one chain. GetToken posts client credentials to the
 * LabelServiceUrl token endpoint, the JSON reply is deserialized into Token, and
 * CreateToGalvoRioPostHttp sends its Access_token as a header with a hand-built JSON body;
 * GetResponseString then reads each reply. No state is kept between calls, so each label call
 * fetches its own token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.IO;
using ga.log;
using ga.dal;
using ralmevik.mes.dal;
using ralmevik.mes.bll;
using System.Data;
using System.Net;
using Newtonsoft.Json;

namespace ralmevik.mes.web.service
{
    public partial class WebServiceEx : AutoGeneration
    {
        /// <summary>
        /// Shape of the token endpoint's JSON reply, filled by JsonConvert.DeserializeObject.
        /// Newtonsoft matches property names without regard to case, so an access_token key lands
        /// in Access_token.
        /// </summary>
        private class Token
        {
            public string TokenType;
            public int Expire;
            /// <summary>
            /// The only field the label methods read; it is prefixed with 'Bearer ' in the request
            /// header. If the reply lacks the key, the value stays null and the header carries only
            /// the prefix.
            /// </summary>
            public string Access_token;
        }

        #region 工单工艺

        /// <summary>
        /// Creates an empty BaProductTemplateEx only to reach its LoadByCustomerCode query. The
        /// try/catch pattern here recurs in the wrapped methods below: it logs through
        /// Log.WriteException and then rethrows, so a failure reaches both the log and the SOAP
        /// caller.
        /// </summary>
        [WebMethod]
        public BaProductTemplateEx[] BaProductTemplate_LoadByCustomerCode(string TypeCode, string CustomerCode)
        {
            try
            {
                BaProductTemplateEx entity = new BaProductTemplateEx();
                return entity.LoadByCustomerCode(TypeCode, CustomerCode);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        #endregion

        #region 仓库管理

        #region 配料入库
        /// <summary>
        /// Delegates to SdManager with the caller's filter and login id. A new manager is created
        /// per request, so nothing is shared between calls.
        /// </summary>
        [WebMethod]
        public List<BillMaterialInSotreEx> BillMaterialInSotreEx_LoadAll(ralmevik.mes.bll.Filter filter, string loginid)
        {
            try
            {
                SdManager manager = new SdManager();
                return manager.BillMaterialInSotreEx_LoadAll(filter, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// The BillMaterialInSotreEx passed as routingProcedure is handed to SdManager, together
        /// with the login id, to load the matching BillMaterialInSotreDetailEx rows.
        /// </summary>
        [WebMethod]
        public BillMaterialInSotreDetailEx[] BillMaterialInSotreDetailEx_LoadAll(BillMaterialInSotreEx routingProcedure, string loginid)
        {
            try
            {
                SdManager manager = new SdManager();
                return manager.BillMaterialInSotreDetailEx_LoadAll(routingProcedure, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod]
        public WmBarcodeInfoEx[] WmBarcodeInfoEx_LoadByOrder(string order)
        {
            try
            {
                WmBarcodeInfoEx entity = new WmBarcodeInfoEx();
                return entity.LoadByOrder(order);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Persists the entity the caller sent by calling its own Save. The service adds no checks,
        /// so Save receives whatever the client serialized.
        /// </summary>
        [WebMethod]
        public void WmBarcodeInfo_SaveToDB(WmBarcodeInfoEx barcodeinfo)
        {
            try
            {
                barcodeinfo.Save();
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Same pattern as WmBarcodeInfo_SaveToDB, applied to a detail row; the parameter name
        /// barcodeinfo is reused even though the type differs.
        /// </summary>
        [WebMethod]
        public void BillMaterialInSotreDetailEx_SaveToDB(BillMaterialInSotreDetailEx barcodeinfo)
        {
            try
            {
                barcodeinfo.Save();
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod]
        public WmBarcodeInfoEx[] WmBarcodeInfoEx_LoadByBarCodeInfo(string barcodeinfo)
        {
            try
            {
                WmBarcodeInfoEx entity = new WmBarcodeInfoEx();
                return entity.LoadByBarCodeInfo(barcodeinfo);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// A blank WmBarcodeInfoEx serves only as the receiver of WmBarcodeInfoEx_UpdateOne;
        /// orderID and statusid pass through unchanged.
        /// </summary>
        [WebMethod]
        public void WmBarcodeInfoEx_UpdateOne(int orderID, int statusid)
        {
            try
            {
                var info = new WmBarcodeInfoEx();
                info.WmBarcodeInfoEx_UpdateOne(orderID, statusid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion

        #region 手动出库

        [WebMethod]
        public WmBarcodeInfoEx[] WmBarcodeInfoEx_LoadByMaterial(string materialcode)
        {
            try
            {
                WmBarcodeInfoEx entity = new WmBarcodeInfoEx();
                return entity.LoadByMaterial(materialcode);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        #endregion

        #region 盘点查询

        /// <summary>
        /// Same lookup shape as WmBarcodeInfoEx_LoadByMaterial, but routed to LoadByMaterial1; the
        /// only difference here is which entity method is called.
        /// </summary>
        [WebMethod]
        public WmBarcodeInfoEx[] WmBarcodeInfoEx_LoadByMaterial1(string materialcode)
        {
            try
            {
                WmBarcodeInfoEx entity = new WmBarcodeInfoEx();
                return entity.LoadByMaterial1(materialcode);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Both the code and the name are passed to LoadByMaterialAndName, and that method decides
        /// how each one narrows the result.
        /// </summary>
        [WebMethod]
        public WmBarcodeInfoEx[] WmBarcodeInfoEx_LoadByMaterialAndName(string materialcode, string materialname)
        {
            try
            {
                WmBarcodeInfoEx entity = new WmBarcodeInfoEx();
                return entity.LoadByMaterialAndName(materialcode, materialname);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// The date is passed on as a string, so any parsing or format rule lives in LoadByWhID.
        /// </summary>
        [WebMethod]
        public WmBarcodeInfoEx[] WmBarcodeInfoEx_LoadByWhID(int whid, string date)
        {
            try
            {
                WmBarcodeInfoEx entity = new WmBarcodeInfoEx();
                return entity.LoadByWhID(whid, date);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        #endregion

        #region 拣货出库
        /// <summary>
        /// isOnlyOpen is forwarded untouched, along with billno, to the entity's LoadUnion query.
        /// </summary>
        [WebMethod]
        public BillMaterialOutSotreDetialEx[] BillMaterialOutSotreDetialEx_LoadUnion(string billno, bool isOnlyOpen)
        {
            try
            {
                BillMaterialOutSotreDetialEx entity = new BillMaterialOutSotreDetialEx();
                return entity.BillMaterialOutSotreDetialEx_LoadUnion(billno, isOnlyOpen);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Each SaveToDB method in this region calls Save on the object the client sent. The caller
        /// therefore decides which of the stock record, the bill and the bill detail is written,
        /// and in what order.
        /// </summary>
        [WebMethod]
        public void WmBarcodeOutStockEx_SaveToDB(WmBarcodeOutStockEx iqcdetail)
        {
            try
            {
                iqcdetail.Save();
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod]
        public void BillMaterialOutSotreEx_SaveToDB(BillMaterialOutSotreEx iqcdetail)
        {
            try
            {
                iqcdetail.Save();
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod]
        public void BillMaterialOutSotreDetialEx_SaveToDB(BillMaterialOutSotreDetialEx iqcdetail)
        {
            try
            {
                iqcdetail.Save();
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// billdetailid selects the rows for one detail line; the method returns whatever
        /// WmBarcodeOutStockEx_LoadUnion yields.
        /// </summary>
        [WebMethod]
        public WmBarcodeOutStockEx[] WmBarcodeOutStockEx_LoadUnion(int billdetailid)
        {
            try
            {
                WmBarcodeOutStockEx entity = new WmBarcodeOutStockEx();
                return entity.WmBarcodeOutStockEx_LoadUnion(billdetailid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion

        #endregion

        #region Autoupdater

        /// <summary>
        /// Lists the update packages for one line. There is no try/catch, so a missing line folder
        /// reaches the caller as a DirectoryNotFoundException from Directory.GetFiles.
        /// </summary>
        [WebMethod]
        public List<string> GetVersions(string linename)
        {
            List<string> versions = new List<string>();
            // Backslashes are turned into the platform separator before GetFullPath resolves any
            // '.' or '..' segments in linename.
            string svr_path = Path.GetFullPath((AppDomain.CurrentDomain.BaseDirectory + @"updater\" + linename + @"\").Replace('\\', Path.DirectorySeparatorChar));
            // Returns an empty list when the resolved folder is not under the updater root. For
            // example, linename '..\bin' resolves to a bin folder beside updater and yields no
            // versions.
            if (!svr_path.StartsWith(Path.GetFullPath((AppDomain.CurrentDomain.BaseDirectory + @"updater\").Replace('\\', Path.DirectorySeparatorChar)))) return versions;
            string[] files = Directory.GetFiles(svr_path);

            foreach (string file in files)
            {
                // Only the file name without its extension is kept, so 'v2.3.zip' becomes 'v2.3'.
                // Two files that differ only by extension give duplicate entries.
                versions.Add(Path.GetFileNameWithoutExtension(file));
            }

            // Sort uses the default culture-aware string comparison, and Reverse then makes the
            // order descending. Because this is text order, '1.10' sorts before '1.9', so after
            // reversing '1.9' comes first.
            versions.Sort();
            versions.Reverse();

            return versions;
        }

        #endregion

        #region 组装记录&& 包装记录

        /// <summary>
        /// Hands the row to SiteDataManager and returns true whenever that call comes back; a
        /// failure reaches the caller as an exception, never as false.
        /// </summary>
        [WebMethod]
        public bool SaveSiteData(string table, string[] data)
        {
            SiteDataManager manager = new SiteDataManager();
            manager.SaveSiteData(table, data);

            return true;
        }

        [WebMethod]
        public DataTable GetSiteData(string barcode)
        {
            SiteDataManager manager = new SiteDataManager();
            DataTable dtable = manager.GetSiteData(barcode);
            // A DataTable returned from an ASMX method needs a TableName to be serialized, so each
            // table-returning method names its result before returning it.
            dtable.TableName = "SiteData";

            return dtable;
        }

        /// <summary>
        /// Returns whatever string OperationManager.UnPack produces for the order and box barcode,
        /// with no logging or wrapping.
        /// </summary>
        [WebMethod]
        public string UnPack(string orderid, string boxbarcode)
        {
            OperationManager manager = new OperationManager();
            return manager.UnPack(orderid, boxbarcode);
        }

        [WebMethod]
        public DataTable GetPackOrder()
        {
            OperationManager manager = new OperationManager();
            DataTable dtable = manager.GetPackOrder();
            dtable.TableName = "order";

            return dtable;
        }

        #endregion

        #region CommonManager

        [WebMethod]
        public DataTable GetDataTableBySql(string sql)
        {
            // The SQL text goes to CommonManager exactly as received, and the result is named
            // 'table' so it can be serialized.
            CommonManager manager = new CommonManager();
            DataTable dtable = manager.GetDataTableBySql(sql);
            dtable.TableName = "table";

            return dtable;
        }

        [WebMethod]
        public int UpdateDataBySql(string sql)
        {
            // Returns the integer that CommonManager reports for the statement, unchanged.
            CommonManager manager = new CommonManager();
            return manager.UpdateDataBySql(sql);
        }

        [WebMethod]
        public BoRoutingEx[] BoRoutingEx_LoadAllByProductCode(string productCode)
        {
            try
            {
                BoRoutingEx entity = new BoRoutingEx();
                return entity.BoRoutingEx_LoadAllByProductCode(productCode);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// routingID, isoutput and materialcode are forwarded to LoadAllByRoutingIDAndIsOutput2 in
        /// the same order.
        /// </summary>
        [WebMethod]
        public BoRoutingProcedureEx[] BoRoutingProcedureEx_LoadAllByRoutingIDAndIsOutput2(int routingID, bool isoutput, string materialcode)
        {
            try
            {
                BoRoutingProcedureEx entity = new BoRoutingProcedureEx();
                return entity.LoadAllByRoutingIDAndIsOutput2(routingID, isoutput, materialcode);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        #endregion


        /// <summary>
        /// 图片上传功能
        /// </summary>
        /// <param name="fileContent">文件内容</param>
        /// <param name="fileName">文件名（包括后缀,尽量避免出现重名）</param>
        /// <param name="folder">文件存放位置</param>
        /// <returns></returns>
        [WebMethod]
        public bool UploadFile(byte[] fileContent, string fileName, string folder)
        {
            // Every exception is caught and reported as false, including a missing target folder
            // or a null fileContent, so callers cannot tell the causes apart.
            try
            {
                // folder and fileName are joined under the site root and resolved; for folder
                // 'img' and fileName 'a.png', the result is the root plus img\a.png.
                string filePath = Path.GetFullPath((AppDomain.CurrentDomain.BaseDirectory + folder + "\\" + fileName).Replace('\\', Path.DirectorySeparatorChar));//文件保存路径,folder：文件夹名
                // The resolved path is compared against BaseDirectory as given, so a folder such
                // as '..\other' resolves outside the site root and returns false without writing
                // anything.
                if (!filePath.StartsWith(AppDomain.CurrentDomain.BaseDirectory)) return false;//不在站点目录内

                // WriteAllBytes creates the file or replaces an existing one with the same name;
                // it does not create the folder if it is absent.
                File.WriteAllBytes(filePath, fileContent);//保存到服务器
                return true;//保存成功
            }
            catch (Exception)
            {
                return false;//保存失败
            }
        }

        #region 标签绑定
        /// <summary>
        /// Binds every inner label in InnerLabel to the single PackLabel through the bindInnerLabel
        /// endpoint and returns the raw response text.
        /// </summary>
        [WebMethod]
        public string HW_BindInnerLabel(List<string> InnerLabel, string PackLabel)
        {
            string ret = "";
            try
            {
                string tokenJson = GetToken();

                Token token = JsonConvert.DeserializeObject<Token>(tokenJson);

                string url = System.Configuration.ConfigurationManager.AppSettings["LabelServiceUrl"] + "/api/service/asn/bindInnerLabel/1.0.0";


                // The body is built by string concatenation, so each label value is inserted
                // verbatim between quotes.
                string jsonstring = "{\r\n"
                        + "    \"vendorCode\": \"VENDOR_CODE\",\r\n"
                        + "    \"operateAccount\": \"1\",\r\n"
                        + "    \"opType\": \"L\",\r\n"
                        + "    \"bindInnerLabelList\": ["
                        ;

                for (int i = 0; i < InnerLabel.Count; i++)
                {
                    // Each element ends with '},\r\n ', so after the loop the text has a trailing
                    // comma that the next step removes.
                    jsonstring += "{\r\n   \"innerBarCode\": \"" + InnerLabel[i].ToString() + "\",\r\n        \"barcode\": \"" + PackLabel + "\" },\r\n ";
                }

                // Cutting the last four characters removes ',\r\n ' from the final element and
                // leaves it ending in '}'. This assumes at least one label was appended.
                jsonstring = jsonstring.Substring(0, jsonstring.Length - 4);//去除最后一个 \r\n
                jsonstring += "\r\n     ]\r\n}";

                // cookies is null in every call in this document, so no cookie container is
                // attached.
                HttpWebResponse response = CreateToGalvoRioPostHttp(url, token.Access_token, jsonstring, null); //绑定内部码

                ret = GetResponseString(response);

                Console.WriteLine(ret);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Only the message is carried into the new exception, so the caller sees the text
                // without the inner exception or its type.
                throw new Exception(ex.Message);
            }

            return ret;
        }

        /// <summary>
        /// Creates one inner label for the item from the quantity, manufacture, date code and lot,
        /// then returns the innerBarCode that the service assigns.
        /// </summary>
        [WebMethod]
        public string HW_CreateOrUpdateInnerLabel(string itemCode, string quantity, string manufacture, string dateCode, string lot)
        {
            string ret = "";
            try
            {

                string tokenJson = GetToken();

                Token token = JsonConvert.DeserializeObject<Token>(tokenJson);

                string url = System.Configuration.ConfigurationManager.AppSettings["LabelServiceUrl"] + "/api/service/asn/createOrUpdateInnerLabel/1.0.0";

                // quantity appears twice, as the label quantity and as the qty of the single
                // dcList entry, so the two always match; createQty is fixed at one label.
                string jsonstring = "{\r\n  \"vendorCode\":\"VENDOR_CODE\",  "
                        + "\"operateType\": \"CREATE\",\r\n"
                        + "    \"innerLabelList\": [\r\n"
                        + "        {\r\n"
                        + "            \"itemCode\": \"" + itemCode + "\",\r\n"
                        + "            \"createQty\": \"1\",\r\n"
                        + "            \"quantity\": \"" + quantity + "\",\r\n"
                        + "            \"manufacture\": \"" + manufacture + "\",\r\n"
                        + "            \"rollingDilivery\": \"N\",\r\n"
                        + "            \"isAutoCreateSN\": \"N\",\r\n"
                        + "            \"isPCB\": \"N\",\r\n"
                        + "            \"dcList\": [\r\n"
                        + "                {\r\n"
                        + "                    \"dateCode\": \"" + dateCode + "\",\r\n"
                        + "                    \"lot\": \"" + lot + "\",\r\n"
                        + "                    \"qty\": \"" + quantity + "\",\r\n"
                        + "                    \"waferList\": []\r\n"
                        + "                }\r\n"
                        + "            ]\r\n"
                        + "        }\r\n"
                        + "    ],\r\n"
                        + "    \"operatorBy\": \"scs_VENDOR_CODE\"\r\n"
                        + "}";

                HttpWebResponse response = CreateToGalvoRioPostHttp(url, token.Access_token, jsonstring, null); //创建唯一内部码

                ret = GetResponseString(response);

                Console.WriteLine(ret);

                // '..innerBarCode' searches the whole reply at any depth and takes the first
                // match. If there is none, the full reply text becomes the exception message,
                // which the catch below rethrows.
                ret = (string)Newtonsoft.Json.Linq.JToken.Parse(ret).SelectTokens("..innerBarCode").FirstOrDefault() ?? throw new Exception(ret);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw new Exception(ex.Message);
            }

            return ret;
        }

        /// <summary>
        /// Creates a label for one packing and returns the barcode from the reply; ret holds the
        /// raw response, but only barcode is returned.
        /// </summary>
        [WebMethod]
        public string HW_UpdateLabel(string item,string itemDescCN,string itemDescEN,string packingQty,string netWeight,string grossWeight,string wk,string date,string tailFlag)
        {
            string ret = "";
            string barcode = "";
            try
            {

                string tokenJson = GetToken();

                Token token = JsonConvert.DeserializeObject<Token>(tokenJson);

                string url = System.Configuration.ConfigurationManager.AppSettings["LabelServiceUrl"] + "/api/service/asn/createLabel/1.0.0";

                // packingQty is inserted both as a quoted string and without quotes, for
                // innerPackingQty, qtyInner and the dcList quantity. It must therefore be plain
                // numeric text, such as '50', to keep the body valid JSON. The remaining fields
                // and dimensions are fixed literals.
                string jsonstring = "{\r\n    \"asnPackingLogId\": null,\r\n    \"packingItemId\": \"481230\","
                            +"\r\n    \"tailFlag\": \""+ tailFlag + "\","
                            + "\r\n    \"isDefault\": \"N\","
                            + "\r\n    \"packingType\": \"纸箱\","
                            + "\r\n    \"unitOfMeasure\": \"mm\","
                            + "\r\n    \"unitOfWeight\": \"kg\","
                            + "\r\n    \"lineNum\": null,"
                            + "\r\n    \"venderCode\": null,"
                            + "\r\n    \"quantityShipped\": null,"
                            + "\r\n    \"isStack\": \"N\","
                            + "\r\n    \"stackSpecifications\": null,"
                            + "\r\n    \"isDelete\": null,"
                            + "\r\n    \"numOfContainers\": null,"
                            + "\r\n    \"packingnumPerLayer\": null,"
                            + "\r\n    \"stackLayerNum\": null,"
                            + "\r\n    \"innerLength\": 420,"
                            + "\r\n    \"setsComments\": null,"
                            + "\r\n    \"asnPackingId\": 636326,"
                            + "\r\n    \"innerWidth\": 145,"
                            + "\r\n    \"innerHeight\": 105,"
                            + "\r\n    \"itemLength\": 12.5,"
                            + "\r\n    \"itemWidth\": 12.9,"
                            + "\r\n    \"itemHight\": 19.5,"
                            + "\r\n    \"innerGrossWeigh\": 1.1,"
                            + "\r\n    \"innerNetWeight\": 0.72,"
                            + "\r\n    \"innerPackingQty\": " + packingQty + ","
                            + "\r\n    \"itemNetWeight\": 0.005,"
                            + "\r\n    \"palletLength\": null,"
                            + "\r\n    \"palletWidth\": null,"
                            + "\r\n    \"palletHeight\": null,"
                            + "\r\n    \"palletGrossWeight\": null,"
                            + "\r\n    \"palletBoxQty\": null,"
                            + "\r\n    \"labelMaterial\": null,"
                            + "\r\n    \"isIncludedInnerLabel\": \"Y\","
                            + "\r\n    \"minMpq\": null,"
                            + "\r\n    \"manufacturingInfoList\": null,"
                            + "\r\n    \"innerPackMateria\": \"纸箱\","
                            + "\r\n    \"palletQty\": null,"
                            + "\r\n    \"palletMaterial\": null,"
                            + "\r\n    \"maxStackLayerNum\": null,"
                            + "\r\n    \"qtyInner\": "+ packingQty + ","
                            + "\r\n    \"productionQty\": \"\","
                            + "\r\n    \"itemCode\": \"" + item + "\","
                            + "\r\n    \"labelQty\": \"1\","
                            + "\r\n    \"pkgType\": \"纸箱\","
                            + "\r\n    \"setNumber\": \"\","
                            + "\r\n    \"orgId\": \"\","
                            + "\r\n    \"manufacturingPlant\": \"\","
                            + "\r\n    \"factoryCode\": \"\","
                            + "\r\n    \"partNum\": \"6.626.418181R\","
                            + "\r\n    \"itemDescCN\": \"" + itemDescCN + "\","
                            + "\r\n    \"itemDescEN\": \""+ itemDescEN + "\","
                            + "\r\n    \"itemRevision\": \"\","
                            + "\r\n    \"packingQty\": \"" + packingQty + "\","
                            + "\r\n    \"netWeight\": \"" + netWeight + "\","
                            + "\r\n    \"grossWeight\": \"" + grossWeight + "\","
                            + "\r\n    \"length\": \"450.00\","
                            + "\r\n    \"width\": \"435.00\","
                            + "\r\n    \"height\": \"123.00\","
                            + "\r\n    \"tracingMode\": \"DC\","
                            + "\r\n    \"hwPartNum\": \"\","
                            + "\r\n    \"countryOfOrigin\": \"China\","
                            + "\r\n    \"lawInspectionFlag\": \"N\","
                            + "\r\n    \"ceType\": \"N\","
                            + "\r\n    \"fccType\": \"N\","
                            + "\r\n    \"rohs\": \"Y\","
                            + "\r\n    \"unit\": \"PCS\","
                            + "\r\n    \"setFlags\": \"N\","
                            + "\r\n    \"poNumber\": \"\","
                            + "\r\n    \"poLineNum\": \"\","
                            + "\r\n    \"shipmentNumber\": \"\","
                            + "\r\n    \"cylinderValidDate\": \"\","
                            + "\r\n    \"isForkPlate\": \"\","
                            + "\r\n    \"serialNumber\": \"\","
                            + "\r\n    \"remark\": \"\","
                            + "\r\n    \"serialNumberStart\": \"\","
                            + "\r\n    \"serialNumberEnd\": \"\","
                            + "\r\n    \"lastChargeTime\": \"\","
                            + "\r\n    \"nextChargeTime\": \"\","
                            + "\r\n    \"serialNumberList\": null,"
                            + "\r\n    \"operateType\": \"CREATE\","
                            + "\r\n    \"createdBy\": 922645171459465,"
                            + "\r\n    \"operatorBy\": \"label_operator\","
                            + "\r\n    \"labelCount\": \"1\","
                            + "\r\n    \"qty\": \"" + packingQty + "\","
                            + "\r\n    \"dcList\": ["
                            + "\r\n        {"
                            + "\r\n            \"dateCode\": \"" + wk + "\","
                            + "\r\n            \"dateCodeScan\": \"" + date + "\","
                            + "\r\n            \"lotNumber\": \"" + date + "\","
                            + "\r\n            \"quantity\": " + packingQty + ","
                            + "\r\n            \"id\": 1717062522335,"
                            + "\r\n            \"$indexColumn\": 1,"
                            + "\r\n            \"$masterCheckBoxColumn\": 1"
                            + "\r\n        }"
                            + "\r\n    ]"
                            + "\r\n}";

                // In the dcList entry sent here, wk fills dateCode, while date fills both
                // dateCodeScan and lotNumber.
                HttpWebResponse response = CreateToGalvoRioPostHttp(url, token.Access_token, jsonstring, null); //创建标签


                ret = GetResponseString(response);

                // The barcode is the first 'barcode' key found at any depth. The method returns
                // normally only when the reply holds a non-null barcode value; otherwise the reply
                // text becomes the exception message.
                barcode = (string)Newtonsoft.Json.Linq.JToken.Parse(ret).SelectTokens("..barcode").FirstOrDefault() ?? throw new Exception(ret);
                Console.WriteLine(ret);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw new Exception(ex.Message);
            }

            return barcode;
        }

        /// <summary>
        /// Sends paramStr as a UTF-8 JSON POST with the access token in the X-HW-TOKEN header and
        /// returns the response. GetResponse throws WebException for error status codes, which the
        /// label methods catch and rewrap.
        /// </summary>
        private static HttpWebResponse CreateToGalvoRioPostHttp(string url, string token, string paramStr, CookieCollection cookies)
        {
            HttpWebRequest request = null;

            if (url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
            {
                request = WebRequest.Create(url) as HttpWebRequest;
            }
            else
            {
                request = WebRequest.Create(url) as HttpWebRequest;
            }

            request.Method = "POST";
            request.ContentType = "application/json";
            request.Headers.Add("X-HW-TOKEN", "Bearer " + token);
            request.Headers.Add("soapAction", "");

            // ContentLength must be the byte count, not the character count: '纸箱' is 2 characters
            // but 6 UTF-8 bytes, so paramStr.Length would cut the body short.
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(paramStr);
            request.ContentLength = buffer.Length;

            // The body is written and its stream closed before GetResponse, which then completes
            // the request.
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(buffer, 0, buffer.Length);
            }

            if (cookies != null)
            {
                request.CookieContainer = new CookieContainer();
                request.CookieContainer.Add(cookies);
            }

            // The response is not disposed here; GetResponseString closes its stream after
            // reading.
            return request.GetResponse() as HttpWebResponse;
        }

        /// <summary>
        /// Requests a token by POSTing with the client id and secret in the query string and no
        /// body.
        /// </summary>
        private static HttpWebResponse CreateTokenHttpResponse(string url, string appid,string appkey, CookieCollection cookies)
        {
            HttpWebRequest request = null;


            // For example, url 'X/oauth/token' with appid 'a' and appkey 'b' becomes
            // 'X/oauth/token?client_id=a&client_secret=b'; the values are inserted as given.
            string requestUrl = string.Format("{0}?client_id={1}&client_secret={2}", url, appid, appkey);


            if (url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
            {
                request = WebRequest.Create(requestUrl) as HttpWebRequest;
            }
            else
            {
                request = WebRequest.Create(requestUrl) as HttpWebRequest;
            }

            request.Method = "POST";


            if (cookies != null)
            {
                request.CookieContainer = new CookieContainer();
                request.CookieContainer.Add(cookies);
            }

            return request.GetResponse() as HttpWebResponse;
        }
        /// <summary>
        /// Fetches a fresh token on every call, with no caching, and returns the raw JSON text,
        /// which callers deserialize into Token.
        /// </summary>
        private static string GetToken()
        {

            string tokenUrl = System.Configuration.ConfigurationManager.AppSettings["LabelServiceUrl"] + "/oauth/token";
            string clientUserName = "CLIENT_ID";
            string clientPassword = "CLIENT_SECRET";


            // SecurityProtocol is process-wide, so this setting also applies to every later
            // HttpWebRequest in the app domain. It is set before the token request so that TLS 1.0
            // to 1.2 are allowed for that connection.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            HttpWebResponse webresponse = CreateTokenHttpResponse(tokenUrl, clientUserName, clientPassword, null);
            return GetResponseString(webresponse);
        }

        private static string GetResponseString(HttpWebResponse webresponse)
        {
            // Disposing the response stream ends the read. The whole body is decoded as UTF-8
            // regardless of any charset the server declares.
            using (Stream stream = webresponse.GetResponseStream())
            {
                StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8);
                return reader.ReadToEnd();
            }
        }
        #endregion

    }
}
