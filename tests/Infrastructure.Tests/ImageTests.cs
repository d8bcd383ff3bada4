/*
 * Checks how the commodity client adds, reorders, replaces and deletes main, description, size and
 * SKU images of goods, plus separate platform image records. Each test uploads its own goods
 * through GoodsTests.Upload, which starts with main1 and main2, desc1, and SKU images red.png and
 * blue.png. Results are read back through the Detail helper. Ids returned by add calls arrive as
 * strings in Data and are parsed to feed the later update and delete calls.
 */
using System.Collections.Generic;
using System.Linq;
using Infrastructure.Clients.Commoditys;
using Infrastructure.Models.Requests.Commoditys;
using Infrastructure.Models.Responses.Commoditys;
using Xunit;

namespace Infrastructure.Tests
{
    public class ImageTests
    {
        private readonly CommodityClient _client;

        public ImageTests()
        {
            Settings.Apply();
            _client = CommodityClient.GetInstance();
        }

        /// <summary>
        /// Does not check Code; callers assert straight on the returned data.
        /// </summary>
        private GetPrivateSelectionByIdData Detail(long id)
        {
            return _client.GetPrivateSelectionById(id).Data;
        }

        [Fact]
        public void AddImages()
        {
            long id = GoodsTests.Upload("Imaged dress"), other = GoodsTests.Upload("Other dress");
            // Position 1 inserts before main1 and main2. Position 2, StoreGoodsImage with 2 and
            // AddGoodsMainImage each append, which yields the six-url order checked below.
            Assert.Equal(200, _client.AddImage(id, 1, "http://img/first.png").Code);
            _client.AddImage(id, 2, "http://img/last.png");
            _client.StoreGoodsImage(id, 2, "http://img/stored.png");
            _client.AddGoodsMainImage(id, "http://img/added.png");
            Assert.Equal(new[] { "http://img/first.png", "http://img/main1.png", "http://img/main2.png", "http://img/last.png", "http://img/stored.png", "http://img/added.png" },
                Detail(id).Images);

            // New description images go after the existing desc1.
            _client.AddDescImage("http://img/desc2.png", id);
            Assert.Equal(new[] { "http://img/desc1.png", "http://img/desc2.png" }, Detail(id).DescImages.Select(i => i.Img));

            // Type 0 adds a size image and returns its id. The three routes to size images append
            // in call order.
            long size = long.Parse(_client.AddImage(id, 0, "http://img/size.png").Data);
            _client.AddSizeImageByUrl("http://img/size2.png", id);
            _client.StoreGoodsSizeImages(id.ToString(), "http://img/size3.png");
            Assert.Equal(new[] { "http://img/size.png", "http://img/size2.png", "http://img/size3.png" }, Detail(id).SizeImages.Select(i => i.Img));
            // A null url with an existing image id attaches that same record to other goods,
            // keeping its id. An unknown id gives 201.
            _client.AddImage(other, 0, null, size);
            Assert.Equal(size, Detail(other).SizeImages.Single().Id);
            Assert.Equal(201, _client.AddImage(other, 0, null, 999999).Code);
        }

        [Fact]
        public void RemoveAndChangeImages()
        {
            long id = GoodsTests.Upload("Changed dress");
            var detail = Detail(id);
            // Images1 carries ids for main images, while Images lists only the urls.
            long main1 = detail.Images1[0].Id, main2 = detail.Images1[1].Id, desc1 = detail.DescImages[0].Id;
            long desc2 = long.Parse(_client.AddDescImage("http://img/desc2.png", id).Data);
            long size = long.Parse(_client.AddSizeImageByUrl("http://img/size.png", id).Data);

            // With 2 and two ids the two main images swap places. With 1 and a url, main1's url is
            // replaced in place, so the order stays main2 then the new url.
            _client.UpdateGoodsImage(2, id, main1, null, main2);
            Assert.Equal(new[] { main2, main1 }, Detail(id).Images1.Select(i => i.Id));
            _client.UpdateGoodsImage(1, id, main1, "http://img/new.png");
            Assert.Equal(new[] { "http://img/main2.png", "http://img/new.png" }, Detail(id).Images);
            // Same pattern for description images: swap desc1 and desc2, then replace desc1's url,
            // which leaves desc2 followed by desc9.
            _client.UpdateGoodsDescImage(id, 2, null, desc1, desc2);
            _client.UpdateGoodsDescImage(id, 1, "http://img/desc9.png", desc1);
            Assert.Equal(new[] { "http://img/desc2.png", "http://img/desc9.png" }, Detail(id).DescImages.Select(i => i.Img));
            // Every SKU whose image is red.png gets crimson.png. The result "1" matches the single
            // SKU that used it.
            Assert.Equal("1", _client.UpdateGoodsSkuImage(id, "http://img/crimson.png", "http://img/red.png").Data.ToString());
            Assert.Equal(new[] { "http://img/crimson.png", "http://img/blue.png" }, Detail(id).Itemmodels.Select(s => s.SkuImage));

            // Type 1 deletes a main image and type 0 a size image, by id as a string. Description
            // images are deleted through a request object.
            Assert.Equal(200, _client.DeleteGoodsImage(1, id, main2.ToString()).Code);
            _client.DeleteGoodsImage(0, id, size.ToString());
            _client.DeleteDescImage(new DeleteDescImageReq { SysGoodsId = id, ImageId = desc2 });
            detail = Detail(id);
            Assert.Equal(new[] { main1 }, detail.Images1.Select(i => i.Id));
            Assert.Empty(detail.SizeImages);
            Assert.Equal(new[] { desc1 }, detail.DescImages.Select(i => i.Id));
            // A repeat delete gives 201 and the message "image <id> not found". The description
            // delete does the same.
            var missing = _client.DeleteGoodsImage(1, id, main2.ToString());
            Assert.Equal((201, "image " + main2 + " not found"), (missing.Code, missing.Msg));
            Assert.Equal(201, _client.DeleteDescImage(new DeleteDescImageReq { SysGoodsId = id, ImageId = desc2 }).Code);
        }

        [Fact]
        public void ReplaceAllImages()
        {
            long id = GoodsTests.Upload("Replaced dress");
            long main2 = Detail(id).Images1[1].Id;
            // The lists replace the current images. An entry with an Id keeps that record and
            // moves it to its list position, and one without an Id creates a new record. main1 is
            // omitted and dropped, and desc1 is replaced. SkuImages map an old url to a new one,
            // so only the blue SKU changes.
            var resp = _client.UpdateGoodsAllImage(new UpdateGoodsAllImageReq
            {
                SysGoodsId = id,
                Images = new List<UpdateGoodsAllImageImages>
                {
                    new UpdateGoodsAllImageImages { Id = main2.ToString(), ImageUrl = "http://img/main2.png" },
                    new UpdateGoodsAllImageImages { ImageUrl = "http://img/fresh.png" },
                },
                DescImages = new List<UpdateGoodsAllImageImages> { new UpdateGoodsAllImageImages { ImageUrl = "http://img/desc-new.png" } },
                SkuImages = new List<UpdateGoodsAllImageSkuImages> { new UpdateGoodsAllImageSkuImages { OldImageUrl = "http://img/blue.png", ImageUrl = "http://img/navy.png" } },
            });
            Assert.Equal(200, resp.Code);
            var detail = Detail(id);
            Assert.Equal(main2, detail.Images1[0].Id);
            Assert.Equal(new[] { "http://img/main2.png", "http://img/fresh.png" }, detail.Images);
            Assert.Equal(new[] { "http://img/desc-new.png" }, detail.DescImages.Select(i => i.Img));
            Assert.Equal(new[] { "http://img/red.png", "http://img/navy.png" }, detail.Itemmodels.Select(s => s.SkuImage));
        }

        [Fact]
        public void PlatformImages()
        {
            // Records a platform image by external goods id "5001", platform type 3, the
            // platform's image id and the url. Data is the new record id, which the lookup by
            // goods id, type and url must return along with today's creation date. An unknown url
            // gives 201.
            var saved = _client.SavePlatformImage("5001", 3, "img-77", "http://img/platform.png");
            Assert.Equal(200, saved.Code);
            var found = _client.GetPlatformImage("5001", 3, "http://img/platform.png").Data;
            Assert.Equal((saved.Data, "img-77", 3), ((int)found.Id, found.ImageId, found.SourcePlatformType));
            Assert.Equal(System.DateTime.Today, found.CreatedAt.Date);
            Assert.Equal(201, _client.GetPlatformImage("5001", 3, "http://img/unknown.png").Code);
        }
    }
}
