/*
 * Sends an image to the drawbot matting endpoint at PictureModel.PictureEndPoint as multipart form
 * data and parses the JSON reply. Any failure comes back as a DrawbotMattingResp with Code 201
 * rather than an exception.
 */
using Infrastructure.Models.Clients;
using Infrastructure.Models.Responses.Pictures;
using Infrastructure.Utils;
using RestSharp;
using System;

namespace Infrastructure.Clients.Pictures
{
    public class PictureClient
    {
        IRestClient _client;

        public PictureClient()
        {           
            _client = new RestClient(PictureModel.PictureEndPoint);
        }

        public DrawbotMattingResp DrawbotMatting(string file,string size=null)
        {
            var request = new RestRequest("image/drawbotMatting", Method.POST);
            // Forces multipart encoding even though both values are plain string parameters and no
            // file is attached.
            request.AlwaysMultipartFormData = true;
            request.AddParameter("size", size);
            // The caller passes bare Base64; the PNG data-URI prefix is always added here,
            // whatever the real image format.
            file = "data:image/png;base64," + file;
            request.AddParameter("file", file);
            try
            {
                var response = _client.Execute(request);
                if(!response.IsSuccessful)
                {
                    throw new Exception(response.StatusDescription ?? "");
                }

                return JsonUtil.JsonToObject<DrawbotMattingResp>(response.Content);
            }
            catch (Exception ex)
            {                
                // Errors use Code 201 here, not the -1 used by LogServiceClient.
                return new DrawbotMattingResp {
                
                    Code = 201,
                    Msg = ex.Message
                };
            }          
        }
    }
}
