/*
 * Lists supported video file extensions as enum members named after the extension without its dot,
 * numbered from zero in order.
 */
using System;

namespace AnalizaNagrań_v2
{
    //Enum możliwych rozszerzeń wideo
    public enum VideoFileExtensions
    {
        webm, //video/webm; codecs=”vp8 vorbis”;
        mpg,
        mp2,
        mpeg,
        mpe,
        mpv,
        ogg,
        mp4,
        m4p,
        m4v,
        avi,
        wmv,
        mov,
        qt,
        flv,
        swf,
        avchd
    }
}
