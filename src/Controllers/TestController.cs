/*
 * Answers a GET on its route with the fixed string "OK", usable to check that the server responds.
 */
using Microsoft.AspNetCore.Mvc;

namespace IdServer.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class TestController : ControllerBase
    {
        /// <summary>
        /// Authorization check.
        /// </summary>
        /// <returns>Returns status OK.</returns>
        [HttpGet]
        public ActionResult<string> Get()
        {
            return "OK";
        }
    }
}
