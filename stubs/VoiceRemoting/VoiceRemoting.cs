// Stand-in for the remoting type of the outside voice changer, which the recorder dialog reaches
// through a proxy. No voice changer and no server run here, so a proxy's first call fails and the
// dialog shows the changer as offline. An instance served in-process has no voices and keeps the
// voice, morph and listen settings it is given.
using System;
using System.Collections.Generic;

namespace ZalriDor.Voice
{
    public class VoiceRemoting : MarshalByRefObject
    {
        private string voiceId = string.Empty;
        private bool morph;
        private bool listen;

        public bool IsServerAlive()
        {
            return true;
        }

        public string GetCurrentVoiceID()
        {
            return voiceId;
        }

        public List<string> GetVoiceList()
        {
            return new List<string>();
        }

        public string GetVoiceName(string id)
        {
            return string.Empty;
        }

        public void SetVoice(string id)
        {
            voiceId = id;
        }

        public bool GetMorph()
        {
            return morph;
        }

        public void SetMorph(bool on)
        {
            morph = on;
        }

        public bool GetListen()
        {
            return listen;
        }

        public void SetListen(bool on)
        {
            listen = on;
        }
    }
}
