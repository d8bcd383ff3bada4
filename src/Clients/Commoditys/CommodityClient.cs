/*
 * Calls a remote REST service through RestSharp to read and change collected goods, their
 * translations, images and SKUs, as well as listing records, description templates and
 * per-platform images. One lazily created instance owns a single RestClient, and its cookie
 * container, authenticator and default muid and clientId parameters apply to every request any
 * method executes. Each public method builds one RestRequest, executes it synchronously, and then
 * either maps the JSON body onto a typed response or returns it as a JObject. Typed-response
 * methods catch failures raised inside their try block and return an object with Code 201 and the
 * exception message, while JObject-returning methods let exceptions reach the caller. Many error
 * paths turn the server's error body into text through ParseErrMsg before using it as an exception
 * message.
 */
using Infrastructure.Authenticators;
using Infrastructure.Exceptions;
using Infrastructure.Models.Clients;
using Infrastructure.Models.Common;
using Infrastructure.Models.Requests.Commoditys;
using Infrastructure.Models.Responses.Commoditys;
using Infrastructure.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infrastructure.Clients.Commoditys
{
    /// <summary>
    /// Callers reach this class only through GetInstance, because the constructor is private, so
    /// every method below shares one RestClient. Anything set up in the constructor affects every
    /// endpoint at once.
    /// </summary>
    public class CommodityClient
    {
        #region 初始化服务器客户端

        /// <summary>
        /// Every method sends its requests through this client, with paths relative to the
        /// CommodityEndPoint base URL. Because it is shared, the authenticator, the cookies and the
        /// default parameters travel with each call.
        /// </summary>
        private readonly IRestClient _client;

        /// <summary>
        /// Stays null until the first GetInstance call, and then holds the instance that every
        /// later call returns.
        /// </summary>
        private static CommodityClient _singleInstance;

        public static CommodityClient GetInstance()
        {
            // Any exception from the constructor, such as one raised while decrypting the client
            // id, is rethrown as a plain Exception with the same message.
            try
            {
                // The instance is created on the first call only. Later calls skip construction,
                // so the muid read from Global at that moment is the one every request carries.
                if (_singleInstance == null)
                {
                    _singleInstance = new CommodityClient();
                }
                return _singleInstance;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        private CommodityClient()
        {
            // The CookieContainer lets cookies set by one response go out on later requests, since
            // all methods share this client. The authenticator is applied to each request before
            // it is sent.
            _client = new RestClient(CommodityModel.CommodityEndPoint)
            {
                CookieContainer = new System.Net.CookieContainer(),
                Authenticator = new CommodityApiAuthenticator(),
            };

            //添加muid
            _client.AddDefaultParameter("muid", Global.Muid.ToString());
            // 添加clientid
            var clientId = SafeUtil.AesDecrypt(CommodityModel.CommodityClientId, "");
            // Default parameters are attached to every request this client executes, so no method
            // below adds muid or clientId itself. RestSharp puts them in the query string for GET
            // requests and in the form body for POST requests without a body.
            _client.AddDefaultParameter("clientId", clientId);
        }

        #endregion

        #region 商品相关

        /// <summary>
        /// 获取公共精选库商品（feature已收藏商品搜索）
        /// </summary>
        public GetCollectGoodsV2Resp GetCollectGoodsV2(GetCollectGoodsV2Req req)
        {
            // No Method argument is given, so this is a GET, and every parameter below goes into
            // the URL.
            var request = new RestRequest("privateSelection/searchGoods");

            #region 请求参数

            // Numeric fields are turned into text with ToString. For example, Page 2 and Perpage
            // 20 become page=2 and perpage=20 in the query string.
            request.AddQueryParameter("uuid", req.Uuid.ToString());
            request.AddQueryParameter("page", req.Page.ToString());
            request.AddQueryParameter("perpage", req.Perpage.ToString());
            request.AddQueryParameter("goodsId", req.GoodsId);
            request.AddQueryParameter("language", req.Language);
            request.AddQueryParameter("source", req.Source);
            request.AddQueryParameter("keyword", req.Keyword);
            // MinPrice and MaxPrice are nullable. When one is unset, the ?. operator yields null
            // instead of throwing, so a missing price bound is passed as a null value.
            request.AddQueryParameter("minPrice", req.MinPrice?.ToString());
            request.AddQueryParameter("maxPrice", req.MaxPrice?.ToString());
            request.AddQueryParameter("timeType", req.TimeType);
            request.AddQueryParameter("startTime", req.StartTime);
            request.AddQueryParameter("endTime", req.EndTime);
            request.AddQueryParameter("isEditTitle", req.IsEditTitle);
            request.AddQueryParameter("isEditDescription", req.IsEditDescription);
            request.AddQueryParameter("categoryId", req?.CategoryId.ToString());
            request.AddQueryParameter("isFeatured", req.IsFeatured.ToString());

            #endregion

            try
            {
                // Execute reports HTTP errors and network failures through the response rather
                // than by throwing. IsSuccessful is true only for a completed request with a 2xx
                // status.
                var response = _client.Execute(request);

                if (response.IsSuccessful == false)
                {
                    // The transport error message is used here instead of the response body, so an
                    // error body sent by the server does not reach Msg.
                    throw new Exception(response.ErrorMessage);
                }
                // A body that cannot be mapped onto GetCollectGoodsV2Resp throws here, and that
                // exception is also turned into a Code 201 result below.
                return JsonUtil.JsonToObject<GetCollectGoodsV2Resp>(response.Content);
            }
            catch (Exception e)
            {
                // Every failure inside the try, whether transport, status or deserialization, ends
                // up as Code 201 with the exception text. Callers must check Code, because no
                // exception leaves this method.
                return new GetCollectGoodsV2Resp()
                {
                    Code = 201,
                    Msg = e.Message,
                };
            }
        }

        /// <summary>
        /// 根据封装id，获得采集爬取的商品信息
        /// </summary>
        /// <param name="sysId"></param>
        /// <returns></returns>
        public GetPrivateSelectionByIdRespTwo GetPrivateSelectionByIdTwo(long sysId)
        {
            // Sends the same endpoint and parameters as GetPrivateSelectionById. Only the type the
            // body is mapped onto differs.
            var request = new RestRequest("privateSelection/detailById");
            request.AddQueryParameter("sysGoodsId", sysId.ToString());
            // uuid comes from Global rather than from a parameter, so the lookup is always scoped
            // to Global.Uuid.
            request.AddQueryParameter("uuid", Global.Uuid.ToString());
            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    // On an error status, the body is parsed as JSON and turned into text by
                    // ParseErrMsg. If the body is not JSON, the parse exception is caught below
                    // and its message becomes Msg instead.
                    throw new Exception(ParseErrMsg(JObject.Parse(response.Content)));
                }
                return JsonUtil.JsonToObject<GetPrivateSelectionByIdRespTwo>(response.Content);
            }
            catch (Exception e)
            {
                return new GetPrivateSelectionByIdRespTwo
                {
                    Code = 201,
                    Msg = e.Message,
                };
            }
        }

        /// <summary>
        /// Fetches one goods record by sysGoodsId, scoped by Global.Uuid, and maps it onto
        /// GetPrivateSelectionByIdResp. Any failure returns Code 201 with the message instead of
        /// throwing.
        /// </summary>
        public GetPrivateSelectionByIdResp GetPrivateSelectionById(long sysId)
        {
            var request = new RestRequest("privateSelection/detailById");
            request.AddQueryParameter("sysGoodsId", sysId.ToString());
            request.AddQueryParameter("uuid", Global.Uuid.ToString());
            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    throw new Exception(ParseErrMsg(JObject.Parse(response.Content)));
                }
                return JsonUtil.JsonToObject<GetPrivateSelectionByIdResp>(response.Content);
            }
            catch (Exception e)
            {
                return new GetPrivateSelectionByIdResp
                {
                    Code = 201,
                    Msg = e.Message,
                };
            }
        }

        /// <summary>
        /// Looks the record up by goodsId and language instead of sysGoodsId. Nothing is caught, so
        /// transport failures, error statuses and unparseable bodies all throw to the caller.
        /// </summary>
        public JObject GetPrivateSelectionByGoodsId(string goodsId, string language)
        {
            var request = new RestRequest("privateSelection/detailByGoodsId");
            request.AddQueryParameter("goodsId", goodsId);
            request.AddQueryParameter("uuid", Global.Uuid.ToString());
            request.AddQueryParameter("language", language);
            var response = _client.Execute(request);

            if (response.IsSuccessful == false)
            {
                // The server's error body becomes the exception message through ParseErrMsg. If
                // that body is not JSON, JObject.Parse throws its own reader exception instead.
                throw new Exception(ParseErrMsg(JObject.Parse(response.Content)));
            }
            return JObject.Parse(response.Content);
        }

        /// <summary>
        /// 获得商品详情 //一部分需要自己加工，一部分不需要的
        /// </summary>
        /// <param name="sysGoodsId"></param>
        /// <returns></returns>
        public JObject GetDetailInfo(long sysGoodsId)
        {
            // Uses the same detailById endpoint as GetPrivateSelectionById, but sends no uuid and
            // returns the raw JSON.
            var request = new RestRequest("privateSelection/detailById");
            request.AddQueryParameter("sysGoodsId", sysGoodsId.ToString()); //数据的封装id，从mix2平台商品数据表取的。
            var response = _client.Execute(request);
            // The body is parsed before the status is checked. A body that is not JSON therefore
            // throws a JSON reader exception here, whatever the status.
            var responseJObject = JObject.Parse(response.Content);
            if (response.IsSuccessful == false)
            {
                // The whole raw body becomes the exception message, not the extracted text
                // ParseErrMsg would give.
                throw new Exception(response.Content);
            }
            return responseJObject;
        }

        /// <summary>
        /// 获取待翻译信息
        /// </summary>
        /// <param name="sysId"></param>
        /// <returns></returns>
        public GetNeededTranslateInfoRespTwo GetNeededTranslateInfoTwo(long sysId)
        {
            // A GET keyed only by sysGoodsId. No uuid is added here, so only the default muid and
            // clientId go with it.
            var request = new RestRequest("privateSelection/translationDataById");
            request.AddQueryParameter("sysGoodsId", sysId.ToString());

            try
            {
                var response = _client.Execute(request);

                if (response.IsSuccessful == false)
                {
                    // A CommodityException is thrown here, but the catch below takes every
                    // Exception. Callers therefore only see Code 201 and the message, never the
                    // exception type.
                    throw new CommodityException(ParseErrMsg(JObject.Parse(response.Content)));
                }
                return JsonUtil.JsonToObject<GetNeededTranslateInfoRespTwo>(response.Content);
            }
            catch (Exception e)
            {
                return new GetNeededTranslateInfoRespTwo
                {
                    Code = 201,
                    Msg = e.Message,
                };
            }
        }

        /// <summary>
        /// Sends the same request as GetNeededTranslateInfoTwo and maps the body onto
        /// GetNeededTranslateInfoResp. Failures return Code 201 with the message.
        /// </summary>
        public GetNeededTranslateInfoResp GetNeededTranslateInfo(long sysId)
        {
            var request = new RestRequest("privateSelection/translationDataById");
            request.AddQueryParameter("sysGoodsId", sysId.ToString());

            try
            {
                var response = _client.Execute(request);

                if (response.IsSuccessful == false)
                {
                    throw new CommodityException(ParseErrMsg(JObject.Parse(response.Content)));
                }
                return JsonUtil.JsonToObject<GetNeededTranslateInfoResp>(response.Content);
            }
            catch (Exception e)
            {
                return new GetNeededTranslateInfoResp
                {
                    Code = 201,
                    Msg = e.Message,
                };
            }
        }

        /// <summary>
        /// 保存翻译信息
        /// </summary>
        /// <returns></returns>
        public SaveTranslationDataResp SaveTranslationData(SaveTranslationDataReq req)
        {
            // A POST without an explicit body, so each AddParameter value below is sent as a form
            // field, together with the default muid and clientId.
            var request = new RestRequest("privateSelection/saveTranslationData", Method.POST);

            request.AddParameter("sysGoodsId", req.SysGoodsId);
            // uuid comes from Global rather than from req, so saved translations are always tied
            // to Global.Uuid.
            request.AddParameter("uuid", Global.Uuid.ToString());
            request.AddParameter("title", req.Title);
            request.AddParameter("shortTitle", req.ShortTitle);
            request.AddParameter("description", req.Description);
            request.AddParameter("language", req.Language);
            request.AddParameter("spec1", req.Spec1);
            request.AddParameter("spec2", req.Spec2);
            // SkuSpecs is passed as it stands, with no serialization step, unlike the skus field
            // in UploadCollectGoods.
            request.AddParameter("skuSpecs", req.SkuSpecs);

            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    throw new Exception(ParseErrMsg(JObject.Parse(response.Content)));
                }
                return JsonUtil.JsonToObject<SaveTranslationDataResp>(response.Content);
            }
            catch (Exception e)
            {
                return new SaveTranslationDataResp
                {
                    Code = 201,
                    Msg = e.Message,
                };
            }
        }

        /// <summary>
        /// 上传立即采集的商品
        /// </summary>
        /// <param name="buildGoods"></param>
        /// <returns></returns>
        public UploadCollectGoodsResp UploadCollectGoods(Dictionary<string, object> buildGoods)
        {
            // Builds POST form fields from the dictionary under fixed keys. The field names sent
            // differ from some keys: for example, short_title is sent as shortTitle and
            // category_id as categoryId.
            var request = new RestRequest("privateSelection/saveGoods", Method.POST);
            request.AddParameter("uuid", Global.Uuid.ToString());
            // These lookups run before the try block. A dictionary missing any of the listed keys
            // therefore throws KeyNotFoundException straight to the caller instead of producing a
            // Code 201 response.
            request.AddParameter("goodsId", buildGoods["goods_id"]);
            request.AddParameter("source", buildGoods["source"]);
            request.AddParameter("categoryId", buildGoods["category_id"]);
            request.AddParameter("categoryName", buildGoods["category_name"]);
            request.AddParameter("shortTitle", buildGoods["short_title"]);
            request.AddParameter("title", buildGoods["title"]);
            request.AddParameter("language", buildGoods["language"]);
            request.AddParameter("description", buildGoods["description"]);
            request.AddParameter("spec1", buildGoods["spec1"]);
            request.AddParameter("spec2", buildGoods["spec2"]);
            request.AddParameter("stock", buildGoods["stock"]);
            request.AddParameter("price", buildGoods["price"]);
            request.AddParameter("weight", buildGoods["weight"]);
            request.AddParameter("long", buildGoods["long"]);
            request.AddParameter("width", buildGoods["width"]);
            request.AddParameter("height", buildGoods["height"]);
            request.AddParameter("sales", buildGoods["sales"]);
            // The nested skus, images, goodsExtraInfo and descImages values go through
            // ObjectToJson before being added, so each one travels as a single form field.
            request.AddParameter("skus", buildGoods["skus"].ObjectToJson());
            request.AddParameter("images", buildGoods["images"].ObjectToJson());
            request.AddParameter("goodsExtraInfo", buildGoods["goodsExtraInfo"].ObjectToJson());
            request.AddParameter("descImages", buildGoods["descImages"].ObjectToJson());
            try
            {
                var response = _client.Execute(request);

                if (response.IsSuccessful == false)
                {
                    // Only the transport error message, behind a fixed prefix, reaches Msg. The
                    // body of an HTTP error response is not read.
                    throw new CommodityException("请求失败,失败原因：" + response.ErrorMessage);
                }

                return JsonUtil.JsonToObject<UploadCollectGoodsResp>(response.Content);
            }
            catch (Exception e)
            {
                return new UploadCollectGoodsResp()
                {
                    Code = 201,
                    Msg = e.Message,
                };

            }
        }

        /// <summary>
        /// 批量删除商品
        /// </summary>
        /// <param name="idsList"></param>
        /// <returns></returns>
        public UpdateCollectGoodsInfoResp DeleteCollectGoodsInfo(List<long> idsList)
        {
            // Deletes several goods in one POST. The result is mapped onto
            // UpdateCollectGoodsInfoResp, the same type UpdateCollectGoodsInfo returns.
            var request = new RestRequest("privateSelection/deleteGoodsByIds", Method.POST);
            // The ids are joined with commas into one field. For example, [3, 7, 9] is sent as
            // "3,7,9", and an empty list sends an empty string.
            request.AddParameter("sysGoodsIds", string.Join(",", idsList));

            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    throw new Exception(response.ErrorMessage);
                }
                return JsonUtil.JsonToObject<UpdateCollectGoodsInfoResp>(response.Content);
            }
            catch (Exception e)
            {
                return new UpdateCollectGoodsInfoResp()
                {
                    Code = 201,
                    Msg = e.Message,
                };
            }

        }

        /// <summary>
        /// 删除商品sku
        /// </summary>
        /// <param name="skuId"></param>
        /// <returns></returns>
        public JObject DeleteCollectGoodsSku(string skuId)
        {
            // Although the method is POST, skuId is added as a query parameter, so it goes in the
            // URL rather than in the form body.
            var request = new RestRequest("privateSelection/deleteGoodsSkuById", Method.POST);
            request.AddQueryParameter("skuId", skuId);
            var response = _client.Execute(request);
            // The body is parsed before the status check, so a body that is not JSON throws here.
            // Nothing is caught, so every failure reaches the caller.
            var responseJObject = JObject.Parse(response.Content);
            if (response.IsSuccessful == false)
            {
                throw new CommodityException(ParseErrMsg(JObject.Parse(response.Content)));
            }
            return responseJObject;
        }

        /// <summary>
        /// 上传更新后的sku
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public JObject UploadUpdatedSku(List<object> list)
        {
            // The whole list is serialized into the single skuList form field, so the server
            // receives every SKU in one request.
            var request = new RestRequest("privateSelection/updateSkuById", Method.POST);
            request.AddParameter("skuList", JsonUtil.ObjectToJson(list));

            var response = _client.Execute(request);
            if (response.IsSuccessful == false)
            {
                // On failure, the raw body is appended to a fixed message and thrown as a
                // CommodityException. There is no catch, so the caller receives it.
                throw new CommodityException("用户信息获取失败，" + response.Content);
            }
            return JObject.Parse(response.Content);
        }

        /// <summary>
        /// 获得采集爬取的商品带修改的sku属性
        /// </summary>
        /// <param name="sysId"></param>
        /// <returns></returns>
        public JObject GetSkuDetail(long sysId)
        {
            // A GET by sysGoodsId that returns the parsed body unchanged.
            var request = new RestRequest("privateSelection/getSkuDetail");
            request.AddQueryParameter("sysGoodsId", sysId.ToString());
            var response = _client.Execute(request);

            // The body is parsed before the status is checked, so a body that is not JSON throws a
            // reader exception rather than the ParseErrMsg text.
            var jObject = JObject.Parse(response.Content);
            if (response.IsSuccessful == false)
            {
                throw new Exception(ParseErrMsg(JObject.Parse(response.Content)));
            }
            return jObject;
        }

        /// <summary>
        /// 获得商品描述详情
        /// </summary>
        /// <param name="sysId"></param>
        /// <returns></returns>
        public GetGoodsDescriptionResp GetGoodsDescription(long sysId)
        {
            // A GET by sysGoodsId. Transport, status and mapping failures all return Code 201 with
            // the message.
            var request = new RestRequest("privateSelection/getGoodsDescription");
            request.AddQueryParameter("sysGoodsId", sysId.ToString());
            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    throw new Exception(ParseErrMsg(JObject.Parse(response.Content)));
                }
                return JsonUtil.JsonToObject<GetGoodsDescriptionResp>(response.Content);
            }
            catch (Exception e)
            {
                return new GetGoodsDescriptionResp
                {
                    Code = 201,
                    Msg = e.Message,
                };
            }
        }

        /// <summary>
        /// 保存尺寸对比图
        /// </summary>
        /// <param name="selectionId"></param>
        /// <param name="imageUrl"></param>
        public JObject StoreGoodsSizeImages(string selectionId, string imageUrl)
        {
            // selectionId is a string here and is sent as the sysGoodsId field, which
            // AddSizeImageByUrl sends as a long. This variant returns raw JSON and throws on
            // failure instead of returning Code 201.
            var request = new RestRequest("privateSelection/addSizeImageByUrl", Method.POST);
            request.AddParameter("sysGoodsId", selectionId);
            request.AddParameter("imageUrl", imageUrl);
            var response = _client.Execute(request);
            // Parsed before the status check, so a body that is not JSON throws here before any
            // error text is extracted.
            var responseJObject = JObject.Parse(response.Content);
            if (response.IsSuccessful == false)
            {
                throw new CommodityException(ParseErrMsg(JObject.Parse(response.Content)));
            }
            return responseJObject;
        }

        /// <summary>
        /// 商品保存主图或详情图
        /// </summary>
        public JObject StoreGoodsImage(long selectionId, int type, string imageUrl)
        {
            // Posts to the same addImage endpoint as AddImage, but always sends imageUrl and never
            // sizeImageId. It returns raw JSON or throws.
            var request = new RestRequest("privateSelection/addImage", Method.POST);
            request.AddParameter("sysGoodsId", selectionId);
            request.AddParameter("imageUrl", imageUrl);
            request.AddParameter("type", type);

            var response = _client.Execute(request);
            var responseJObject = JObject.Parse(response.Content);
            if (response.IsSuccessful == false)
            {
                throw new CommodityException(ParseErrMsg(JObject.Parse(response.Content)));
            }
            return responseJObject;
        }

        /// <summary>
        /// 删除图片
        /// </summary>
        /// <returns></returns>
        public DeleteGoodsImageResp DeleteGoodsImage(int type, long sysGoodsId, string imageId)
        {
            // Sends the image's type together with sysGoodsId and imageId. On failure it returns
            // Code 201 with the message.
            var request = new RestRequest("privateSelection/deleteImage", Method.POST);
            request.AddParameter("sysGoodsId", sysGoodsId);
            request.AddParameter("type", type);
            request.AddParameter("imageId", imageId);

            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    throw new CommodityException(ParseErrMsg(JObject.Parse(response.Content)));
                }
                return JsonUtil.JsonToObject<DeleteGoodsImageResp>(response.Content);
            }
            catch (Exception e)
            {
                return new DeleteGoodsImageResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 删除描述图片
        /// </summary>
        /// <returns></returns>
        public DeleteGoodsImageResp DeleteDescImage(DeleteDescImageReq req)
        {
            // Only SysGoodsId and ImageId from req are sent, and no type field is added, unlike
            // DeleteGoodsImage.
            var request = new RestRequest("privateSelection/deleteDescImage", Method.POST);
            request.AddParameter("sysGoodsId", req.SysGoodsId);
            request.AddParameter("imageId", req.ImageId);

            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    throw new CommodityException(ParseErrMsg(JObject.Parse(response.Content)));
                }
                return JsonUtil.JsonToObject<DeleteGoodsImageResp>(response.Content);
            }
            catch (Exception e)
            {
                return new DeleteGoodsImageResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 增加描述图片
        /// </summary>
        /// <returns></returns>
        public DeleteGoodsImageResp AddDescImage(string imageUrl, long sysGoodsId)
        {
            // The result is mapped onto DeleteGoodsImageResp, the same type the delete methods
            // use. Failures return Code 201.
            var request = new RestRequest("privateSelection/addDescImage", Method.POST);
            request.AddParameter("imageUrl", imageUrl);
            request.AddParameter("sysGoodsId", sysGoodsId);

            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    throw new CommodityException(ParseErrMsg(JObject.Parse(response.Content)));
                }
                return JsonUtil.JsonToObject<DeleteGoodsImageResp>(response.Content);
            }
            catch (Exception e)
            {
                return new DeleteGoodsImageResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 增加尺寸对比图
        /// </summary>
        /// <returns></returns>
        public DeleteGoodsImageResp AddSizeImageByUrl(string imageUrl, long sysGoodsId)
        {
            // Hits the same addSizeImageByUrl endpoint as StoreGoodsSizeImages, but takes a
            // numeric sysGoodsId and reports failure as Code 201 rather than by throwing.
            var request = new RestRequest("privateSelection/addSizeImageByUrl", Method.POST);
            request.AddParameter("imageUrl", imageUrl);
            request.AddParameter("sysGoodsId", sysGoodsId);

            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    throw new CommodityException(ParseErrMsg(JObject.Parse(response.Content)));
                }
                return JsonUtil.JsonToObject<DeleteGoodsImageResp>(response.Content);
            }
            catch (Exception e)
            {
                return new DeleteGoodsImageResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 拆分步骤的增加主图,尺寸图或者附图
        /// </summary>
        /// <param name="sysGoodsId">平台商品Id</param>
        /// <param name="type">类型：0-增加尺寸图 1-增加主图 2-增加附图</param>
        /// <param name="imageUrl">商品关联图片</param>
        /// <param name="sizeImageId">尺寸对比图片ID</param>
        /// <returns></returns>
        public DeleteGoodsImageResp AddImage(long sysGoodsId, int type, string imageUrl, long sizeImageId = 0)
        {
            // Both optional fields below are sent only when they carry a value, so the same
            // endpoint serves adding by URL and linking an existing size image.
            var request = new RestRequest("privateSelection/addImage", Method.POST);
            request.AddParameter("sysGoodsId", sysGoodsId);
            request.AddParameter("type", type);
            // imageUrl is left out when it is null or empty. For example, AddImage(9, 0, null, 42)
            // sends only sysGoodsId=9, type=0 and sizeImageId=42.
            if (!string.IsNullOrEmpty(imageUrl))
            {
                request.AddParameter("imageUrl", imageUrl);
            }
            // Zero is the default and means no sizeImageId is sent. Any other value, negative ones
            // included, is added.
            if (sizeImageId != 0)
            {
                request.AddParameter("sizeImageId", sizeImageId);
            }

            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    throw new CommodityException(ParseErrMsg(JObject.Parse(response.Content)));
                }
                return JsonUtil.JsonToObject<DeleteGoodsImageResp>(response.Content);
            }
            catch (Exception e)
            {
                return new DeleteGoodsImageResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 更新采集商品的描述图片
        /// </summary>
        /// <returns></returns>
        public UpdateGoodsImageResp UpdateGoodsDescImage(long sysGoodsId, int type, string imageUrl, long imageId, long toImageId = 0)
        {
            // Which fields go out depends on type, as the branch below shows.
            var request = new RestRequest("privateSelection/updateGoodsDescImage", Method.POST);
            request.AddParameter("sysGoodsId", sysGoodsId);
            request.AddParameter("type", type);

            // Type 1 sends imageUrl and imageId and ignores toImageId. Any other type sends
            // imageId and toImageId and ignores imageUrl. For example, type 2 with imageId 5 and
            // toImageId 8 posts sysGoodsId, type=2, imageId=5 and toImageId=8.
            if (type.Equals(1))
            {
                request.AddParameter("imageUrl", imageUrl);
                request.AddParameter("imageId", imageId);
            }
            else
            {
                request.AddParameter("imageId", imageId);
                request.AddParameter("toImageId", toImageId);
            }

            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    throw new CommodityException(ParseErrMsg(JObject.Parse(response.Content)));
                }
                return JsonUtil.JsonToObject<UpdateGoodsImageResp>(response.Content);
            }
            catch (Exception e)
            {
                return new UpdateGoodsImageResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 更新商品图片
        /// </summary>
        /// <returns></returns>
        public UpdateGoodsImageResp UpdateGoodsImage(int type, long sysGoodsId, long imageId, string imageUrl, long toImageId = 0)
        {
            // Unlike UpdateGoodsDescImage, every field is added whatever the type. toImageId
            // therefore goes out as 0 when left at its default, and imageUrl is added even when
            // null.
            var request = new RestRequest("privateSelection/updateGoodsImage", Method.POST);
            request.AddParameter("sysGoodsId", sysGoodsId);
            request.AddParameter("type", type);
            request.AddParameter("imageId", imageId);
            request.AddParameter("imageUrl", imageUrl);
            request.AddParameter("toImageId", toImageId);
            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    throw new CommodityException(ParseErrMsg(JObject.Parse(response.Content)));
                }
                return JsonUtil.JsonToObject<UpdateGoodsImageResp>(response.Content);
            }
            catch (Exception e)
            {
                return new UpdateGoodsImageResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 更新有副图的商品信息
        /// </summary>
        /// <returns></returns>
        public UpdateGoodsImageResp UpdateGoodsSkuImage(long sysGoodsId, string newImageUrl, string imageUrl)
        {
            // Sends the old URL as imageUrl and the replacement as newImageUrl, with no image id,
            // so the server is given the URLs themselves to match.
            var request = new RestRequest("privateSelection/updateGoodsSkuImage", Method.POST);
            request.AddParameter("sysGoodsId", sysGoodsId);
            request.AddParameter("newImageUrl", newImageUrl);
            request.AddParameter("imageUrl", imageUrl);
            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    throw new CommodityException(ParseErrMsg(JObject.Parse(response.Content)));
                }
                return JsonUtil.JsonToObject<UpdateGoodsImageResp>(response.Content);
            }
            catch (Exception e)
            {
                return new UpdateGoodsImageResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 增加商品主图
        /// </summary>
        /// <returns></returns>
        public UpdateGoodsImageResp AddGoodsMainImage(long sysGoodsId, string imageUrl)
        {
            // Posts a single main-image URL for the goods. Failures return Code 201 with the
            // message.
            var request = new RestRequest("privateSelection/addGoodsMainImage", Method.POST);
            request.AddParameter("sysGoodsId", sysGoodsId);
            request.AddParameter("imageUrl", imageUrl);
            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    throw new CommodityException(ParseErrMsg(JObject.Parse(response.Content)));
                }
                return JsonUtil.JsonToObject<UpdateGoodsImageResp>(response.Content);
            }
            catch (Exception e)
            {
                return new UpdateGoodsImageResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 保存与更新SKU
        /// </summary>
        /// <returns></returns>
        public UpdateGoodsImageResp SaveAndUpdateSkuDatas(long sysGoodsId, List<SaveAndUpdateSkuDatasSkuList> skuList)
        {
            // The whole skuList is serialized into one form field next to sysGoodsId, so saving
            // and updating SKUs happens in a single request.
            var request = new RestRequest("privateSelection/saveAndUpdateSkuDatas", Method.POST);
            request.AddParameter("sysGoodsId", sysGoodsId);
            request.AddParameter("skuList", JsonUtil.ObjectToJson(skuList));
            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    throw new CommodityException(ParseErrMsg(JObject.Parse(response.Content)));
                }
                return JsonUtil.JsonToObject<UpdateGoodsImageResp>(response.Content);
            }
            catch (Exception e)
            {
                return new UpdateGoodsImageResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 编辑商品
        /// </summary>
        /// <returns></returns>
        public UpdateGoodsImageResp UpdateGoods(UpdateGoodsReq req)
        {
            // All seven fields of req are always added. UpdateCollectGoodsInfo posts to the same
            // updateGoods endpoint but sends only the keys that are present.
            var request = new RestRequest("privateSelection/updateGoods", Method.POST);
            request.AddParameter("sysGoodsId", req.SysGoodsId);
            request.AddParameter("title", req.Title);
            request.AddParameter("description", req.Description);
            request.AddParameter("weight", req.Weight);
            request.AddParameter("long", req.Long);
            request.AddParameter("width", req.Width);
            request.AddParameter("height", req.Height);
            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    throw new CommodityException(ParseErrMsg(JObject.Parse(response.Content)));
                }
                return JsonUtil.JsonToObject<UpdateGoodsImageResp>(response.Content);
            }
            catch (Exception e)
            {
                return new UpdateGoodsImageResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        /// <summary>
        /// 编辑采集商品
        /// </summary>
        /// <returns></returns>
        public UpdateCollectGoodsInfoResp UpdateCollectGoodsInfo(Dictionary<string, object> datas)
        {
            var request = new RestRequest("privateSelection/updateGoods", Method.POST);
            // sysGoodsId is required. This indexer runs before the try, so a dictionary without it
            // throws KeyNotFoundException to the caller.
            request.AddParameter("sysGoodsId", datas["sysGoodsId"]);

            // Each optional field is sent only when its key exists. For example, {sysGoodsId: 5,
            // title: "x"} posts just sysGoodsId and title. A key that is present with a null value
            // is still added.
            if (datas.ContainsKey("title"))
            {
                request.AddParameter("title", datas["title"]);
            }
            if (datas.ContainsKey("description"))
            {
                request.AddParameter("description", datas["description"]);
            }
            if (datas.ContainsKey("spec1"))
            {
                request.AddParameter("spec1", datas["spec1"]);
            }
            if (datas.ContainsKey("spec2"))
            {
                request.AddParameter("spec2", datas["spec2"]);
            }

            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    // Unlike most methods here, the error body's text goes into a plain Exception,
                    // but the catch below turns it into Code 201 either way.
                    throw new Exception(ParseErrMsg(JObject.Parse(response.Content)));
                }
                return JsonUtil.JsonToObject<UpdateCollectGoodsInfoResp>(response.Content);
            }
            catch (Exception e)
            {
                return new UpdateCollectGoodsInfoResp()
                {
                    Code = 201,
                    Msg = e.Message,
                };
            }
        }
        #endregion

        #region 平台刊登记录

        /// <summary>
        /// Returns an empty JArray when the response is null or its content is empty, and the
        /// parsed array when the content is a JSON array. When parsing fails, for example because
        /// the content is a JSON object, it writes the error to the console and returns null, so
        /// callers must handle three outcomes.
        /// </summary>
        private JArray GetResponseJArray(IRestResponse restResponse)
        {
            var responseDataJArr = JArray.Parse("[]");
            try
            {
                if (restResponse != null && !string.IsNullOrEmpty(restResponse.Content))
                    responseDataJArr = JArray.Parse(restResponse.Content);
            }
            catch (Exception e)
            {
                responseDataJArr = null;
                Console.WriteLine(e.Message);
            }
            return responseDataJArr;
        }

        /// <summary>
        /// 满足这些指定条件的店铺已经刊登当前商品
        /// </summary>
        /// <param name="sysMallId"></param>
        /// <param name="platformType"></param>
        /// <param name="itemSku"></param>
        /// <param name="title"></param>
        /// <param name="country"></param>
        /// <param name="dimension"></param>
        /// <returns></returns>
        public CheckListingRepeatResp CheckListingRepeat(long sysMallId, int platformType, string itemSku, string title,
            string country, int dimension)
        {
            // Sends every listed condition as a form field. The server decides, from all of them
            // together, whether a matching listing already exists.
            var request = new RestRequest("listingRecord/checkIsExist", Method.POST);
            request.AddParameter("sysMallId", sysMallId);
            request.AddParameter("platformType", platformType);
            request.AddParameter("itemSku", itemSku);
            request.AddParameter("title", title);
            request.AddParameter("country", country);
            request.AddParameter("dimension", dimension);
            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    // The status check is inside the try, so an error body, or a failure to parse
                    // it, becomes Code 201 with the message.
                    throw new CommodityException(ParseErrMsg(JObject.Parse(response.Content)));
                }
                return JsonUtil.JsonToObject<CheckListingRepeatResp>(response.Content);
            }
            catch (Exception e)
            {
                return new CheckListingRepeatResp
                {
                    Code = 201,
                    Msg = e.Message,
                };
            }
        }

        /// <summary>
        /// 在mix中记录-刊登到平台店铺的记录
        /// </summary>
        /// <param name="sysMallId"></param>
        /// <param name="platformType"></param>
        /// <param name="itemSku"></param>
        /// <param name="title"></param>
        /// <param name="listingId"></param>
        /// <param name="country"></param>
        public JObject SaveListingRecord(long sysMallId, int platformType, string itemSku, string title, string listingId,
            string country, string mallId, long categoryId, string skuDatas = "")
        {
            // Records a listing after it has been published. Nothing is caught, so any failure
            // throws to the caller.
            var request = new RestRequest("listingRecord/save", Method.POST);
            request.AddParameter("sysMallId", sysMallId);
            request.AddParameter("platformType", platformType);
            request.AddParameter("itemSku", itemSku);
            request.AddParameter("title", title);
            request.AddParameter("country", country);
            request.AddParameter("listingId", listingId);
            // withYesterday is always sent as 1 here, while GetStatistics lets the caller choose
            // it.
            request.AddParameter("withYesterday", 1);
            request.AddParameter("mallId", mallId);
            request.AddParameter("uuid", Global.Uuid.ToString());
            // categoryId is sent as text. skuDatas defaults to an empty string, which is sent as
            // is when the caller has no SKU data.
            request.AddParameter("categoryId", categoryId.ToString());
            request.AddParameter("skuDatas", skuDatas);

            var response = _client.Execute(request);
            if (response.IsSuccessful == false)
            {
                throw new CommodityException(ParseErrMsg(JObject.Parse(response.Content)));
            }
            return JObject.Parse(response.Content);
        }

        /// <summary>
        /// 删除云端数据
        /// </summary>
        /// <param name="itemList"></param>
        /// <returns></returns>
        public JObject DeleteCloudItems(List<Dictionary<string, string>> itemList)
        {
            // itemList travels as one ObjectToJson form field, and type is always 2.
            var request = new RestRequest("listingRecord/delete", Method.POST);
            request.AddParameter("itemList", itemList.ObjectToJson());
            request.AddParameter("type", 2);
            var response = _client.Execute(request);

            // Parsed before the status check, so a body that is not JSON throws a reader exception
            // before the message below is built.
            var jObject = JObject.Parse(response.Content);
            if (response.IsSuccessful == false)
            {
                // Only the message property is read, not ParseErrMsg, so errors or err_message
                // fields are not shown. If message is absent, the text ends right after the
                // prefix.
                throw new CommodityException($"请求失败,失败原因：{jObject["message"]}");
            }            
            return JObject.Parse(response.Content);
        }

        #endregion

        #region 描述模版

        /// <summary>
        /// 描述模版列表
        /// </summary>
        /// <param name="templateType">模版类型 0:系统 1:我创建的</param>
        /// <returns></returns>
        public DescriptionTemplateListResp DescriptionTemplateList(string templateType = "1")
        {
            // This is a GET, so the values set with AddParameter go into the query string.
            // templateType defaults to "1" when omitted.
            var request = new RestRequest("privateSelection/getTemplate");
            request.AddParameter("uuid", Global.Uuid.ToString());
            request.AddParameter("templateType", templateType);

            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    throw new CommodityException(ParseErrMsg(JObject.Parse(response.Content)));
                }
                // Status, parse and mapping failures all end in the catch below as Code 201.
                return JsonUtil.JsonToObject<DescriptionTemplateListResp>(response.Content);
            }
            catch (Exception e)
            {
                return new DescriptionTemplateListResp()
                {
                    Code = 201,
                    Msg = e.Message,
                };
            }
        }

        /// <summary>
        /// 获取模板详情
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public JObject GetDescriptionTempByID(string id)
        {
            var request = new RestRequest("privateSelection/templateDetail?");
            request.AddQueryParameter("id", id);
            // Returns the raw JSON and throws on failure. DescriptionTemplateDetail calls the same
            // detail endpoint but maps the body onto DescTempleteTailResp and returns Code 201
            // instead.
            var response = _client.Execute(request);
            if (response.IsSuccessful == false)
            {
                throw new CommodityException(ParseErrMsg(JObject.Parse(response.Content)));
            }
            return JObject.Parse(response.Content);
        }

        /// <summary>
        /// 删除描述模板
        /// </summary>
        public DeleteDescriptionTemplateResp DeleteDescriptionTemplate(string id)
        {
            var request = new RestRequest("privateSelection/deleteTemplate", Method.POST);
            // The method is POST, but id is added as a query parameter, so it goes in the URL, not
            // the form body.
            request.AddQueryParameter("id", id);
            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    throw new CommodityException(ParseErrMsg(JObject.Parse(response.Content)));
                }
                return JsonUtil.JsonToObject<DeleteDescriptionTemplateResp>(response.Content);
            }
            catch (Exception e)
            {
                return new DeleteDescriptionTemplateResp()
                {
                    Code = 201,
                    Msg = e.Message,
                };
            }
        }

        /// <summary>
        /// 添加描述模版
        /// </summary>
        /// <returns></returns>
        public UploadDescriptionTemplateResp UploadDescriptionTemplate(string lableName, string description,
            string templateType = "1")
        {
            // Creates a template for Global.Uuid. The form field is named lableName, so this
            // spelling is what the server receives.
            var request = new RestRequest("privateSelection/saveTemplate", Method.POST);
            request.AddParameter("uuid", Global.Uuid.ToString());
            request.AddParameter("lableName", lableName);
            request.AddParameter("description", description);
            request.AddParameter("templateType", templateType);

            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    throw new CommodityException(ParseErrMsg(JObject.Parse(response.Content)));
                }
                return JsonUtil.JsonToObject<UploadDescriptionTemplateResp>(response.Content);
            }
            catch (Exception e)
            {
                return new UploadDescriptionTemplateResp()
                {
                    Code = 201,
                    Msg = e.Message,
                };
            }
        }

        #endregion

        #region 各平台的店铺刊登-商品数据预览

        /// <summary>
        /// A GET whose withYesterday is set from the argument, defaulting to 1.
        /// </summary>
        public GetStatisticsResp GetStatistics(int withYesterday = 1)
        {
            var request = new RestRequest("/listingRecord/getStatistics");
            request.AddParameter("withYesterday", withYesterday);

            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    // Only the transport error message, behind a fixed prefix, reaches Msg. HTTP
                    // error bodies are not read.
                    throw new CommodityException("请求失败,失败原因：" + response.ErrorMessage);
                }
                return JsonUtil.JsonToObject<GetStatisticsResp>(response.Content);
            }
            catch (Exception e)
            {
                return new GetStatisticsResp()
                {
                    Code = 201,
                    Msg = e.Message,
                };
            }
        }

        /// <summary>
        /// 上传商品主图，附图，关联图片,尺寸对比图,描述图片
        /// </summary>
        /// <returns></returns>
        public UpdateGoodsImageResp UpdateGoodsAllImage(UpdateGoodsAllImageReq req)
        {
            // Sends all image groups of one goods in a single POST. Each group is serialized into
            // its own form field.
            var request = new RestRequest("/privateSelection/updateGoodsAllImage", Method.POST);
            request.AddParameter("sysGoodsId", req.SysGoodsId);
            request.AddParameter("images", JsonUtil.ObjectToJson(req.Images));
            request.AddParameter("descImages", JsonUtil.ObjectToJson(req.DescImages));
            request.AddParameter("skuImages", JsonUtil.ObjectToJson(req.SkuImages));
            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    // The transport error message is used, so a server error body does not reach
                    // Msg.
                    throw new Exception(response.ErrorMessage);
                }
                return JsonUtil.JsonToObject<UpdateGoodsImageResp>(response.Content);
            }
            catch (Exception e)
            {
                return new UpdateGoodsImageResp()
                {
                    Code = 201,
                    Msg = e.Message,
                };
            }
        }

        /// <summary>
        /// 保存店铺图片
        /// </summary>
        /// <param name="goodsId"></param>
        /// <param name="platformId"></param>
        /// <param name="imageId"></param>
        /// <param name="imageUrl"></param>
        /// <returns></returns>
        public SavePlatformImageResp SavePlatformImage(string goodsId, int platformId, string imageId, string imageUrl)
        {
            // Stores an image against the goodsId and platformId pair. Failures return Code 201
            // with the transport error message.
            var request = new RestRequest("/listingImage/save", Method.POST);
            request.AddParameter("goodsId", goodsId);
            request.AddParameter("platformId", platformId);
            request.AddParameter("imageId", imageId);
            request.AddParameter("imageUrl", imageUrl);
            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    throw new Exception(response.ErrorMessage);
                }
                return JsonUtil.JsonToObject<SavePlatformImageResp>(response.Content);
            }
            catch (Exception e)
            {
                return new SavePlatformImageResp()
                {
                    Code = 201,
                    Msg = e.Message,
                };
            }
        }

        /// <summary>
        /// A GET, so goodsId, platformId and imageUrl are all sent in the query string. Failures
        /// return Code 201.
        /// </summary>
        public GetPlatformImageResp GetPlatformImage(string goodsId, int platformId, string imageUrl)
        {
            var request = new RestRequest("/listingImage/get");
            request.AddParameter("goodsId", goodsId);
            request.AddParameter("platformId", platformId);
            request.AddParameter("imageUrl", imageUrl);
            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    throw new Exception(response.ErrorMessage);
                }
                return JsonUtil.JsonToObject<GetPlatformImageResp>(response.Content);
            }
            catch (Exception e)
            {
                return new GetPlatformImageResp()
                {
                    Code = 201,
                    Msg = e.Message,
                };
            }
        }

        /// <summary>
        /// 采集商品标记为优选商品
        /// </summary>
        /// <returns></returns>
        public MarkPreferredGoodsResp MarkPreferredGoods(List<long> sysGoodsIds, string isFeatured)
        {
            // Changes the flag for several goods in one POST.
            var request = new RestRequest("privateSelection/markGoodsToFeatured", Method.POST);
            // The ids go through ObjectToJson instead of being joined with commas as
            // DeleteCollectGoodsInfo does, so the two endpoints expect different list formats.
            request.AddParameter("sysGoodsIds", JsonUtil.ObjectToJson(sysGoodsIds));
            // isFeatured is passed through as text, with no check on its value.
            request.AddParameter("isFeatured", isFeatured);
            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    throw new Exception(response.ErrorMessage);
                }
                return JsonUtil.JsonToObject<MarkPreferredGoodsResp>(response.Content);
            }
            catch (Exception e)
            {
                return new MarkPreferredGoodsResp()
                {
                    Code = 201,
                    Msg = e.Message,
                };
            }
        }

        #endregion

        #region 使用同款描述

        /// <summary>
        /// Despite only reading data, this is a POST with listingId as a form field.
        /// </summary>
        public JObject GetLastShopProductInfo(string lastProductId)
        {
            var request = new RestRequest("listingRecord/detailByListingId", Method.POST);
            request.AddParameter("listingId", lastProductId);
            var response = _client.Execute(request);

            // Deserialized before the status check. A failed request throws with only the body's
            // message property, behind a fixed prefix.
            var jObject = JsonConvert.DeserializeObject<JObject>(response.Content);
            if (response.IsSuccessful == false)
            {
                throw new Exception($"请求失败,失败原因：{jObject["message"]}");
            }
            return jObject;
        }

        public DescTempleteTailResp DescriptionTemplateDetail(string id)
        {
            var request = new RestRequest("privateSelection/templateDetail");
            // int.Parse runs before the try, so a non-numeric id such as "abc" throws
            // FormatException to the caller, and a value beyond the int range throws
            // OverflowException. "12" is sent as 12.
            request.AddParameter("id", int.Parse(id));
            try
            {
                var response = _client.Execute(request);
                if (response.IsSuccessful == false)
                {
                    throw new Exception(response.ErrorMessage);
                }
                return JsonUtil.JsonToObject<DescTempleteTailResp>(response.Content);
            }
            catch (Exception e)
            {
                return new DescTempleteTailResp()
                {
                    Code = 201,
                    Msg = e.Message,
                };
            }
        }

        #endregion

        #region shopee刊登商品id上传

        /// <summary>
        /// Takes every identifier as a string and posts them as form fields, so no numeric
        /// conversion happens on this side.
        /// </summary>
        public JObject UploadShopeeItemId(string sysMallId, string sourcePlatformType, string itemSku, string listingId)
        {
            var request = new RestRequest("listingRecord/updateListingId", Method.POST);
            request.AddParameter("sysMallId", sysMallId);
            request.AddParameter("sourcePlatformType", sourcePlatformType);
            request.AddParameter("itemSku", itemSku);
            request.AddParameter("listingId", listingId);
            var response = _client.Execute(request);

            // Parsed before the status check. On failure, only the message property follows the
            // fixed prefix.
            var jObject = JObject.Parse(response.Content);
            if (response.IsSuccessful == false)
            {
                throw new Exception("请求失败,失败原因：" + jObject["message"]);
            }
            // The content is parsed a second time for the return value, so the caller gets a
            // JObject separate from the one read above.
            return JObject.Parse(response.Content);
        }

        #endregion

        #region 获得平台的刊登列表

        public JObject MallAllList(string sysMallId)
        {
            // Asks for page 1 with 1000 entries per page. Records beyond that first page are not
            // fetched by this method.
            var request = new RestRequest("listingRecord/listBySysMallId", Method.POST);
            request.AddParameter("sysMallId", sysMallId);
            request.AddParameter("page", 1);
            request.AddParameter("perpage", 1000);
            var response = _client.Execute(request);

            if (response.IsSuccessful == false)
            {
                // The HTTP status description is used as the message, not the body. Nothing is
                // caught, so this exception reaches the caller.
                throw new Exception("请求失败,服务端返回" + response.StatusDescription);
            }
            return JObject.Parse(response.Content);
        }

        #endregion

        #region 公用方法

        /// <summary>
        /// Turns an error body into newline-separated text. For example,
        /// {"errors":[{"code":"A"},{"code":"B"}]} yields "A" and "B" on two lines, and
        /// {"err_message":"x","message":"y"} yields "x" then "y". A body with none of the three
        /// keys yields an empty string.
        /// </summary>
        public static string ParseErrMsg(JObject response)
        {
            //商品中心返回的错误信息
            var errMsgList = new List<string>();
            // errors takes priority. When it is present, err_message and message are ignored even
            // if the body also has them.
            if (response.ContainsKey("errors"))
            {
                // errors must be a JSON array and each item must have a code. Otherwise the cast
                // or the ToString call throws, which ends as Code 201 in typed methods and reaches
                // the caller in JObject methods.
                foreach (var item in (JArray)response["errors"])
                {
                    errMsgList.Add(item["code"].ToString());
                }
            }
            else if (response.ContainsKey("err_message"))
            {
                errMsgList.Add(response["err_message"].ToString());
                // message is added only after err_message, so both appear, in that order, when
                // both are present.
                if (response.ContainsKey("message"))
                {
                    errMsgList.Add(response["message"].ToString());
                }
            }
            else if (response.ContainsKey("message"))
            {
                errMsgList.Add(response["message"].ToString());
            }
            // Environment.NewLine separates the entries, so the separator is \r\n on Windows and
            // \n elsewhere. An empty list joins to an empty string.
            return string.Join(Environment.NewLine, errMsgList);
        }
        #endregion
    }
}
