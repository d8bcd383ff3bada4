/*
 * Calls the category service's REST API to look up categories and attributes, manage category
 * blacklists, banned words and category relations, and save order, logistics, face-sheet and
 * after-sales data. GetInstance lazily creates and caches one instance. Its RestClient has an
 * authenticator that adds the SIGN header and default parameters that add muid and the decrypted
 * client ID to every request. The endpoint, client ID, client secret and a non-zero Global.Muid
 * must be configured before the first GetInstance call. Each method builds one request, runs it
 * synchronously and parses the JSON body; exceptions inside that call come back as Code 201
 * responses.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Infrastructure.Authenticators;
using Infrastructure.Models.Clients;
using Infrastructure.Models.Common;
using Infrastructure.Models.Requests.CategoryServices;
using Infrastructure.Models.Responses.CategoryServices;
using Infrastructure.Utils;
using RestSharp;
using RestSharp.Authenticators;

namespace Infrastructure.Clients.Categorys
{
    public class CategoryServiceClient
    {
        /// <summary>
        /// Set up once in the constructor and reused by every method on this instance.
        /// </summary>
        private IRestClient _client;

        /// <summary>
        /// 单例实例
        /// </summary>
        private static CategoryServiceClient _singleInstance { get; set; }

        public CategoryServiceClient()
        {
            // Checks the configuration before anything is built. A zero Muid counts as
            // unconfigured, like an empty endpoint or credential.
            if (string.IsNullOrEmpty(CategoryServiceModel.CategoryEndPoint)
                || string.IsNullOrEmpty(CategoryServiceModel.CategoryServiceClientId)
                || string.IsNullOrEmpty(CategoryServiceModel.CategoryServiceClientSecret)
                || 0.Equals(Global.Muid))
            {
                throw new Exception("实例化之前请先配置服务信息");
            }
            // The endpoint is the base URL, and each method appends its own resource path, such as
            // category/categoryByCategoryId.
            _client = new RestClient(CategoryServiceModel.CategoryEndPoint);
            // One container shared by all requests lets cookies set by one response go out with
            // later requests from this client.
            _client.CookieContainer = new CookieContainer();
            _client.Authenticator = new CategoryServiceApiAuthenticator();
            // Default parameters are attached to every request, so no endpoint method adds muid or
            // clientId itself. With GET they go to the query string; with POST they go to the form
            // body.
            _client.AddDefaultParameter("muid", Global.Muid.ToString());
            _client.AddDefaultParameter("clientId",
                SafeUtil.AesDecrypt(CategoryServiceModel.CategoryServiceClientId, ""));
        }
        /// <summary>
        /// Creates the shared client on the first call and returns the cached one afterwards. If
        /// configuration is missing, the constructor's exception is rethrown as a plain Exception
        /// with the same message. Nothing is cached in that case, so a later call after configuring
        /// tries construction again.
        /// </summary>
        public static CategoryServiceClient GetInstance()
        {
            try
            {
                if (_singleInstance == null)
                {
                    _singleInstance = new CategoryServiceClient();
                }

                return _singleInstance;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        #region 分类相关

        /// <summary>
        /// 根据类目ID获取类目信息
        /// </summary>
        /// <param name="country">国家(为空则代表中国)</param>
        /// <param name="categoryId">类目ID</param>
        /// <param name="isParent">是否获取父级类目</param>
        /// <param name="tableType">0新类目表，1旧类目表</param>
        /// <returns></returns>
        public GetCategoryInfoResp GetCategoryInfo(string country, int categoryId,
            string isParent = "1", string tableType = "")
        {
            // All four parameters are sent, including the tableType default, rather than being
            // left out when unset.
            RestRequest req = new RestRequest("category/categoryByCategoryId");
            req.AddParameter("categoryId", categoryId);
            req.AddParameter("country", country);
            req.AddParameter("tableType", tableType);
            req.AddParameter("isParent", isParent);

            try
            {
                // Execute runs synchronously and does not throw on an HTTP error status. The
                // IsSuccessful check below turns a non-2xx status or a failed transport into an
                // exception, which the catch then reports.
                var result = _client.Execute(req);
                if (!result.IsSuccessful)
                {
                    // RestSharp fills ErrorMessage for transport failures. For a response that
                    // arrived with an error status it is typically null, so the returned Msg is
                    // then empty.
                    throw new Exception(result.ErrorMessage ?? "");
                }

                // A 2xx body is parsed as is, so a failure that the server reports inside a
                // successful response arrives in the returned object's own fields, not through the
                // catch.
                return JsonUtil.JsonToObject<GetCategoryInfoResp>(result.Content);
            }
            catch (Exception e)
            {
                // Failures are reported in the return value: callers must check Code, because 201
                // here is set locally and is not the HTTP status.
                return new GetCategoryInfoResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 获取类目属性
        /// </summary>
        /// <param name="country"></param>
        /// <param name="categoryId"></param>
        /// <param name="isNewOpen">是否开放新规则，1为开启，0为关闭</param>
        /// <param name="tableType">新的类目表(空表示新类目表，1表示老类目表)</param>
        /// <returns></returns>
        public GetAttributeInfoResp GetAttributeInfo(string country, int categoryId, int isNewOpen = 0,
            string tableType = "")
        {
            // Both isNewOpen and tableType are always sent, each with its default when the caller
            // omits it.
            RestRequest req = new RestRequest("category/attributesByCategoryId");
            req.AddParameter("categoryId", categoryId);
            req.AddParameter("country", country);
            req.AddParameter("tableType", tableType);
            req.AddParameter("isNewOpen", isNewOpen);

            try
            {
                var result = _client.Execute(req);
                if (!result.IsSuccessful)
                {
                    throw new Exception(result.ErrorMessage ?? "");
                }

                return JsonUtil.JsonToObject<GetAttributeInfoResp>(result.Content);
            }
            catch (Exception e)
            {
                return new GetAttributeInfoResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 查询类目黑名单列表
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public GetCategoryBlackListResp GetCategoryBlackList(GetCategoryBlackListReq req)
        {
            RestRequest restReq = new RestRequest("categoryBlacklist/list");
            // A zero CategoryId means no category filter, so the parameter is left out. Type, page
            // and perpage are always sent.
            if (req.CategoryId != 0)
            {
                restReq.AddParameter("categoryId", req.CategoryId);
            }

            restReq.AddParameter("type", req.Type);
            if (!string.IsNullOrEmpty(req.Country))
            {
                restReq.AddParameter("country", req.Country);
            }

            restReq.AddParameter("page", req.Page);
            restReq.AddParameter("perpage", req.Perpage);
            // ParentCategoryTree must not be null, because Count is read outside the try. A tree
            // of 1, 20 and 300 is sent as 1-20-300.
            if (req.ParentCategoryTree.Count != 0)
            {
                restReq.AddParameter("parentCategoryTree", string.Join("-", req.ParentCategoryTree));
            }

            try
            {
                var result = _client.Execute(restReq);
                if (!result.IsSuccessful)
                {
                    throw new Exception(result.ErrorMessage ?? "");
                }

                return JsonUtil.JsonToObject<GetCategoryBlackListResp>(result.Content);
            }
            catch (Exception e)
            {
                return new GetCategoryBlackListResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 添加类目黑名单
        /// </summary>
        /// <param name="categoryId">类目ID String类型，方便C++赋值</param>
        /// <param name="country">国家</param>
        /// <param name="categoryPTree">父类目树</param>
        /// <returns></returns>
        public AddCategoryBlackInfoResp AddCategoryBlackInfo(string categoryId, string country,
            List<int> categoryPTree)
        {
            // Sent as POST, so these values travel as form fields beside the default muid and
            // clientId. A tree of 5 and 8 becomes 5-8. A null categoryPTree makes string.Join
            // throw before the try, so that exception reaches the caller instead of a Code 201
            // response.
            RestRequest restReq = new RestRequest("categoryBlacklist/save", Method.POST);
            restReq.AddParameter("categoryId", categoryId);
            restReq.AddParameter("country", country);
            restReq.AddParameter("categoryPTree", string.Join("-", categoryPTree));

            try
            {
                var result = _client.Execute(restReq);
                if (!result.IsSuccessful)
                {
                    throw new Exception(result.ErrorMessage ?? "");
                }

                return JsonUtil.JsonToObject<AddCategoryBlackInfoResp>(result.Content);
            }
            catch (Exception e)
            {
                return new AddCategoryBlackInfoResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 删除类目黑名单
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DeleteCategoryBlackInfoResp DeleteCategoryBlackInfo(int id)
        {
            RestRequest restReq = new RestRequest("categoryBlacklist/delete", Method.POST);
            // Only the record id is sent, beside the default parameters; banned-word deletion uses
            // the same shape.
            restReq.AddParameter("id", id);

            try
            {
                var result = _client.Execute(restReq);
                if (!result.IsSuccessful)
                {
                    throw new Exception(result.ErrorMessage ?? "");
                }

                return JsonUtil.JsonToObject<DeleteCategoryBlackInfoResp>(result.Content);
            }
            catch (Exception e)
            {
                return new DeleteCategoryBlackInfoResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }
        #endregion

        #region 违禁词相关

        /// <summary>
        /// 添加违禁词
        /// </summary>
        /// <param name="word"></param>
        /// <param name="country"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public AddBannedWordResp AddBannedWord(string word, string country, string type)
        {
            // Word, country and type are all sent without checks, unlike the list query, which
            // drops an empty word or country.
            RestRequest req = new RestRequest("bannedWord/save", Method.POST);
            req.AddParameter("word", word);
            req.AddParameter("country", country);
            req.AddParameter("type", type);

            try
            {
                var result = _client.Execute(req);
                if (!result.IsSuccessful)
                {
                    throw new Exception(result.ErrorMessage ?? "");
                }

                return JsonUtil.JsonToObject<AddBannedWordResp>(result.Content);
            }
            catch (Exception e)
            {
                return new AddBannedWordResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 获取违禁词列表
        /// </summary>
        /// <returns></returns>
        public GetBannedWordListResp GetBannedWordList(GetBannedWordListReq req)
        {
            RestRequest restReq = new RestRequest("bannedWord/list");
            // An empty or null Word or Country is left out, so the server applies no filter for
            // it. Page, perpage, source and type are sent with no such check.
            if (!string.IsNullOrEmpty(req.Word))
            {
                restReq.AddParameter("word", req.Word);
            }

            if (!string.IsNullOrEmpty(req.Country))
            {
                restReq.AddParameter("country", req.Country);
            }

            restReq.AddParameter("page", req.Page);
            restReq.AddParameter("perpage", req.Perpage);
            restReq.AddParameter("source", req.Source);
            restReq.AddParameter("type", req.Type);

            try
            {
                var result = _client.Execute(restReq);
                if (!result.IsSuccessful)
                {
                    throw new Exception(result.ErrorMessage ?? "");
                }

                return JsonUtil.JsonToObject<GetBannedWordListResp>(result.Content);
            }
            catch (Exception e)
            {
                return new GetBannedWordListResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 获取所有的违禁词
        /// </summary>
        /// <returns></returns>
        public GetAllBannedWordsResp GetAllBannedWords(string country, string source, string type)
        {
            // Unlike GetBannedWordList, this sends country, source and type unconditionally and
            // has no paging parameters.
            RestRequest restReq = new RestRequest("bannedWord/allByParams");
            restReq.AddParameter("country", country);
            restReq.AddParameter("source", source);
            restReq.AddParameter("type", type);

            try
            {
                var result = _client.Execute(restReq);
                if (!result.IsSuccessful)
                {
                    throw new Exception(result.ErrorMessage ?? "");
                }

                return JsonUtil.JsonToObject<GetAllBannedWordsResp>(result.Content);
            }
            catch (Exception e)
            {
                return new GetAllBannedWordsResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 删除违禁词
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DeleteDannedWordResp DeleteDannedWord(int id)
        {
            RestRequest req = new RestRequest("bannedWord/delete", Method.POST);
            req.AddParameter("id", id);

            try
            {
                var result = _client.Execute(req);
                if (!result.IsSuccessful)
                {
                    throw new Exception(result.ErrorMessage ?? "");
                }

                return JsonUtil.JsonToObject<DeleteDannedWordResp>(result.Content);
            }
            catch (Exception e)
            {
                return new DeleteDannedWordResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        #endregion

        #region 类目关系相关

        /// <summary>
        /// 获取类目关系
        /// </summary>
        /// <param name="relationCategoryId"></param>
        /// <param name="country"></param>
        /// <param name="platformId"></param>
        /// <param name="isUseCommon"></param>
        /// <returns></returns>
        public GetCategoryRelationResp GetCategoryRelation(long relationCategoryId, string country, int platformId,
            string isUseCommon = "0")
        {
            // relationCategoryId is a long, so IDs beyond int range pass through. isUseCommon is a
            // string that defaults to "0".
            RestRequest request = new RestRequest("categoryRelation/get");
            request.AddParameter("relationCategoryId", relationCategoryId);
            request.AddParameter("country", country);
            request.AddParameter("platformId", platformId);
            request.AddParameter("isUseCommon", isUseCommon);
            try
            {
                var result = _client.Execute(request);
                if (!result.IsSuccessful)
                {
                    throw new Exception(result.ErrorMessage ?? "");
                }

                return JsonUtil.JsonToObject<GetCategoryRelationResp>(result.Content);
            }
            catch (Exception e)
            {
                return new GetCategoryRelationResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 保存类目关系
        /// </summary>
        /// <returns></returns>
        public SaveCategoryRelationResp SaveCategoryRelation(SaveCategoryRelationReq req)
        {
            RestRequest request = new RestRequest("categoryRelation/save", Method.POST);
            request.AddParameter("relationCategoryId", req.RelationCategoryId);
            // A null collection and an empty one both send the literal text null, so the server
            // gets a single marker for no attributes. Any other collection is sent as JSON text
            // inside one form field.
            if (req.CategoryAttributes == null || 0.Equals(req.CategoryAttributes.Count))
            {
                request.AddParameter("categoryAttributes", "null");
            }
            else
            {
                request.AddParameter("categoryAttributes", JsonUtil.ObjectToJson(req.CategoryAttributes));
            }

            request.AddParameter("country", req.Country);
            request.AddParameter("platformId", req.PlatformId);
            request.AddParameter("platformCategoryId", req.PlatformCategoryId);

            try
            {
                var result = _client.Execute(request);
                if (!result.IsSuccessful)
                {
                    throw new Exception(result.ErrorMessage ?? "");
                }

                // Writes the full request and the raw response to the error log after any
                // successful status, before parsing, so the record exists even if deserialization
                // fails.
                LogUtil.WriteErrorLog("请求数据【" + JsonUtil.ObjectToJson(req) + "】\r\n响应数据【" + result.Content + "】");
                return JsonUtil.JsonToObject<SaveCategoryRelationResp>(result.Content);
            }
            catch (Exception e)
            {
                return new SaveCategoryRelationResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 是否为类目黑名单
        /// </summary>
        /// <param name="country"></param>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public IsCategoryBlackListResp IsCategoryBlackList(string country, long categoryId)
        {
            // Sent as POST, so country and categoryId travel in the form body together with the
            // default parameters.
            RestRequest req = new RestRequest("categoryBlacklist/check", Method.POST);
            req.AddParameter("country", country);
            req.AddParameter("categoryId", categoryId);

            try
            {
                var result = _client.Execute(req);
                if (!result.IsSuccessful)
                {
                    throw new Exception(result.ErrorMessage ?? "");
                }

                return JsonUtil.JsonToObject<IsCategoryBlackListResp>(result.Content);
            }
            catch (Exception e)
            {
                // A failed check comes back with Code 201, so callers must use Code to tell it
                // apart from a real answer.
                return new IsCategoryBlackListResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }
        #endregion


        #region 订单模块相关
        /// <summary>
        /// 保存物流信息
        /// </summary>
        /// <param name="sysMallId">站点ID</param>
        /// <param name="mallId">主账号或者子账号店铺ID</param>
        /// <param name="logisticsInfos">json_encode(4维数组)</param>
        /// <returns></returns>
        public SaveLogisticsInfoResp SaveLogisticsInfo(int sysMallId,string mallId,string logisticsInfos)
        {
            // logisticsInfos is passed through as a string the caller has already JSON-encoded; it
            // is neither checked nor re-encoded here.
            RestRequest req = new RestRequest("order/saveLogisticsInfo", Method.POST);
            req.AddParameter("sysMallId", sysMallId);
            req.AddParameter("mallId", mallId);
            req.AddParameter("logisticsInfos", logisticsInfos);

            try
            {
                // The pre-encoded payload goes into the POST form body, not the URL, so its size
                // does not lengthen the request path.
                var result = _client.Execute(req);
                if (!result.IsSuccessful)
                {
                    throw new Exception(result.ErrorMessage ?? "");
                }

                return JsonUtil.JsonToObject<SaveLogisticsInfoResp>(result.Content);
            }
            catch (Exception e)
            {
                return new SaveLogisticsInfoResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 保存电子面单信息
        /// </summary>
        /// <param name="sysMallId">站点ID</param>
        /// <param name="mallId">主账号或者子账号店铺ID</param>
        /// <param name="faceSheetInfos">json_encode(4维数组)</param>
        /// <returns></returns>
        public SaveFaceSheetInfoResp SaveFaceSheetInfo(int sysMallId, string mallId, string faceSheetInfos)
        {
            // faceSheetInfos is forwarded as already-encoded JSON text in the same way as the
            // logistics payload.
            RestRequest req = new RestRequest("order/saveFaceSheetInfo", Method.POST);
            req.AddParameter("sysMallId", sysMallId);
            req.AddParameter("mallId", mallId);
            req.AddParameter("faceSheetInfos", faceSheetInfos);

            try
            {
                var result = _client.Execute(req);
                if (!result.IsSuccessful)
                {
                    throw new Exception(result.ErrorMessage ?? "");
                }

                return JsonUtil.JsonToObject<SaveFaceSheetInfoResp>(result.Content);
            }
            catch (Exception e)
            {
                return new SaveFaceSheetInfoResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 保存订单信息(批量)
        /// </summary>
        /// <param name="sysMallId">站点ID</param>
        /// <param name="mallId">主账号或者子账号店铺ID</param>
        /// <param name="orderData">json_encode(4维数组)</param>
        /// <returns></returns>
        public SaveOrderResp SaveOrder(int sysMallId, string mallId, string orderData)
        {
            // orderData carries a whole batch in one pre-encoded string, so one failed request
            // reports failure for the whole batch.
            RestRequest req = new RestRequest("order/saveOrder", Method.POST);
            req.AddParameter("sysMallId", sysMallId);
            req.AddParameter("mallId", mallId);
            req.AddParameter("orderData", orderData);

            try
            {
                var result = _client.Execute(req);
                if (!result.IsSuccessful)
                {
                    throw new Exception(result.ErrorMessage ?? "");
                }

                return JsonUtil.JsonToObject<SaveOrderResp>(result.Content);
            }
            catch (Exception e)
            {
                return new SaveOrderResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 保存售后单信息(批量)
        /// </summary>
        /// <param name="sysMallId">站点ID</param>
        /// <param name="mallId">主账号或者子账号店铺ID</param>
        /// <param name="afterOrderData">json_encode(3维数组)</param>
        /// <returns></returns>
        public SaveAfterOrderResp SaveAfterOrder(int sysMallId, string mallId, string afterOrderData)
        {
            RestRequest req = new RestRequest("order/saveAfterOrder", Method.POST);
            req.AddParameter("sysMallId", sysMallId);
            req.AddParameter("mallId", mallId);
            req.AddParameter("afterOrderData", afterOrderData);

            try
            {
                var result = _client.Execute(req);
                if (!result.IsSuccessful)
                {
                    throw new Exception(result.ErrorMessage ?? "");
                }

                return JsonUtil.JsonToObject<SaveAfterOrderResp>(result.Content);
            }
            catch (Exception e)
            {
                return new SaveAfterOrderResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }
        #endregion
    }
}
