/*
 * Feeds ConfFileReader one string holding a byte-order mark, mixed CRLF and LF endings, a blank
 * line, spaces around a key and a value, and a line with no '='. It then reads typed values back
 * by section and key.
 */
using Utilities;
using Xunit;

namespace Game.Tests
{
    public class ConfFileReaderTests
    {
        [Fact]
        public void ReadsSectionsKeepsTabColumnsAndFallsBackToDefaults()
        {
            ConfFileReader reader = new ConfFileReader();
            reader.LoadStr("\uFEFF[uiInfo]\r\nui_1=-101\tUI_Login\t1\r\n\r\n[web_url_1]\n url_1 = http://127.0.0.1:8801/api? \nport=8801\nnot a pair\n");

            // Tabs inside a value survive intact, while outer padding is trimmed, as url_1 shows.
            Assert.Equal("-101\tUI_Login\t1", reader.GetString("uiInfo", "ui_1", ""));
            Assert.Equal("http://127.0.0.1:8801/api?", reader.GetString("web_url_1", "url_1", ""));
            Assert.Equal(8801, reader.GetInt("web_url_1", "port", 0));
            Assert.Equal("none", reader.GetString("uiInfo", "ui_2", "none"));
            // url_1 holds no integer, so GetInt falls back to 5; ui_1 exists only in uiInfo, so
            // the lookup below gets its default.
            Assert.Equal(5, reader.GetInt("web_url_1", "url_1", 5));
            Assert.Equal("none", reader.GetString("web_url_1", "ui_1", "none"));
        }
    }
}
