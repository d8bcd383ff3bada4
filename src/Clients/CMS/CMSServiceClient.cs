/*
 * Reads notice content from a CMS REST endpoint, with no authenticator attached. One call returns
 * a paged list scoped by the main system code from CMSServiceModel and by a category code passed
 * to the constructor. The other returns the detail of one content item by ID. Any exception while
 * sending or parsing is returned as a response with Code 201 and the error message rather than
 * thrown. A non-success status is turned into such an exception first, carrying StatusDescription.
 */
using System;
using Infrastructure.Models.Clients;
using Infrastructure.Models.Responses.CMSServices;
using Infrastructure.Utils;
using RestSharp;
using RestSharp.Authenticators;

namespace Infrastructure.Clients.CMS
{
    class CMSServiceClient
    {
        private IRestClient _client;
        private string _MainSystemCode = "";
        private string _CategorySystemCode = "";
        public CMSServiceClient(string CategorySystemCode)
        {
            _MainSystemCode = CMSServiceModel.MainSystemCode;
            _CategorySystemCode = CategorySystemCode;
            _client = new RestClient(CMSServiceModel.CMSServiceEndPoint);
        }

        /// <summary>
        /// 通知内容列表
        /// </summary>
        /// <param name="page"></param>
        /// <param name="pageNum"></param>
        /// <returns></returns>
        public GetNoticeContentListResp GetNoticeContentList(int page = 1,int pageNum = 10)
        {
            // With main code A and category code B and the default paging, this GET requests
            // list/A/B with page=1 and pageNum=10 in the query string.
            RestRequest req = new RestRequest("list/" + _MainSystemCode + "/" + _CategorySystemCode);
            req.AddParameter("page",page);
            req.AddParameter("pageNum",pageNum);
            try
            {
                var result = _client.Execute(req);
                if (!result.IsSuccessful)
                {
                    throw new Exception(result.StatusDescription??"");
                }

                return JsonUtil.JsonToObject<GetNoticeContentListResp>(result.Content);
            }
            catch (Exception e)
            {
                return new GetNoticeContentListResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }

        public GetNoticeContentDetailResp GetNoticeContentDetail(int contentId)
        {
            // The detail path uses only the content ID; neither system code is part of it.
            RestRequest req = new RestRequest(string.Format("detail/{0}",contentId));
            try
            {
                var result = _client.Execute(req);
                if (!result.IsSuccessful)
                {
                    throw new Exception(result.StatusDescription ?? "");
                }

                return JsonUtil.JsonToObject<GetNoticeContentDetailResp>(result.Content);
            }
            catch (Exception e)
            {
                return new GetNoticeContentDetailResp
                {
                    Code = 201,
                    Msg = e.Message
                };
            }
        }
    }
}
