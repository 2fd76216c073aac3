#pragma warning disable 1591

namespace AutoCaptura.producao {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    using System.Data;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="EnvioFrontEndSoap", Namespace="https://www.lab-reports.example/enviofrontend/")]
    public class EnvioFrontEnd : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback AutenticacaoOperationCompleted;
        
        private System.Threading.SendOrPostCallback AtualizaInfoUsuarioOperationCompleted;
        
        private System.Threading.SendOrPostCallback BuscaInfoDosLaudosOperationCompleted;
        
        private System.Threading.SendOrPostCallback BuscaInfoDosLaudosTypedOperationCompleted;
        
        private System.Threading.SendOrPostCallback VerificarVersaoOperationCompleted;
        
        private System.Threading.SendOrPostCallback BuscaTextoLaudoOperationCompleted;
        
        private System.Threading.SendOrPostCallback BuscaTextoLaudoCompressOperationCompleted;
        
        private System.Threading.SendOrPostCallback BrowseOperationCompleted;
        
        private System.Threading.SendOrPostCallback BrowseFolderOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public EnvioFrontEnd() {
            this.Url = "https://www.lab-reports.example/enviofrontend/enviofrontend.asmx";
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event AutenticacaoCompletedEventHandler AutenticacaoCompleted;
        
        /// <remarks/>
        public event AtualizaInfoUsuarioCompletedEventHandler AtualizaInfoUsuarioCompleted;
        
        /// <remarks/>
        public event BuscaInfoDosLaudosCompletedEventHandler BuscaInfoDosLaudosCompleted;
        
        /// <remarks/>
        public event BuscaInfoDosLaudosTypedCompletedEventHandler BuscaInfoDosLaudosTypedCompleted;
        
        /// <remarks/>
        public event VerificarVersaoCompletedEventHandler VerificarVersaoCompleted;
        
        /// <remarks/>
        public event BuscaTextoLaudoCompletedEventHandler BuscaTextoLaudoCompleted;
        
        /// <remarks/>
        public event BuscaTextoLaudoCompressCompletedEventHandler BuscaTextoLaudoCompressCompleted;
        
        /// <remarks/>
        public event BrowseCompletedEventHandler BrowseCompleted;
        
        /// <remarks/>
        public event BrowseFolderCompletedEventHandler BrowseFolderCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.lab-reports.example/enviofrontend/Autenticacao", RequestNamespace="https://www.lab-reports.example/enviofrontend/", ResponseNamespace="https://www.lab-reports.example/enviofrontend/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Autenticacao(int idSistema, string cdSistema, string chaveUsuario, string senhaUsuario, string novaSenhaUsuario, string cdVersao, ref int idusua, ref int sessao, string pais, string estado, string cidade, ref string strCripto, ref string strErro) {
            object[] results = this.Invoke("Autenticacao", new object[] {
                        idSistema,
                        cdSistema,
                        chaveUsuario,
                        senhaUsuario,
                        novaSenhaUsuario,
                        cdVersao,
                        idusua,
                        sessao,
                        pais,
                        estado,
                        cidade,
                        strCripto,
                        strErro});
            idusua = ((int)(results[1]));
            sessao = ((int)(results[2]));
            strCripto = ((string)(results[3]));
            strErro = ((string)(results[4]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAutenticacao(int idSistema, string cdSistema, string chaveUsuario, string senhaUsuario, string novaSenhaUsuario, string cdVersao, int idusua, int sessao, string pais, string estado, string cidade, string strCripto, string strErro, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Autenticacao", new object[] {
                        idSistema,
                        cdSistema,
                        chaveUsuario,
                        senhaUsuario,
                        novaSenhaUsuario,
                        cdVersao,
                        idusua,
                        sessao,
                        pais,
                        estado,
                        cidade,
                        strCripto,
                        strErro}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndAutenticacao(System.IAsyncResult asyncResult, out int idusua, out int sessao, out string strCripto, out string strErro) {
            object[] results = this.EndInvoke(asyncResult);
            idusua = ((int)(results[1]));
            sessao = ((int)(results[2]));
            strCripto = ((string)(results[3]));
            strErro = ((string)(results[4]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void AutenticacaoAsync(int idSistema, string cdSistema, string chaveUsuario, string senhaUsuario, string novaSenhaUsuario, string cdVersao, int idusua, int sessao, string pais, string estado, string cidade, string strCripto, string strErro) {
            this.AutenticacaoAsync(idSistema, cdSistema, chaveUsuario, senhaUsuario, novaSenhaUsuario, cdVersao, idusua, sessao, pais, estado, cidade, strCripto, strErro, null);
        }
        
        /// <remarks/>
        public void AutenticacaoAsync(int idSistema, string cdSistema, string chaveUsuario, string senhaUsuario, string novaSenhaUsuario, string cdVersao, int idusua, int sessao, string pais, string estado, string cidade, string strCripto, string strErro, object userState) {
            if ((this.AutenticacaoOperationCompleted == null)) {
                this.AutenticacaoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAutenticacaoOperationCompleted);
            }
            this.InvokeAsync("Autenticacao", new object[] {
                        idSistema,
                        cdSistema,
                        chaveUsuario,
                        senhaUsuario,
                        novaSenhaUsuario,
                        cdVersao,
                        idusua,
                        sessao,
                        pais,
                        estado,
                        cidade,
                        strCripto,
                        strErro}, this.AutenticacaoOperationCompleted, userState);
        }
        
        private void OnAutenticacaoOperationCompleted(object arg) {
            if ((this.AutenticacaoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AutenticacaoCompleted(this, new AutenticacaoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.lab-reports.example/enviofrontend/AtualizaInfoUsuario", RequestNamespace="https://www.lab-reports.example/enviofrontend/", ResponseNamespace="https://www.lab-reports.example/enviofrontend/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AtualizaInfoUsuario(int sessao, int idSistema, int idUsuario, string listainfo, ref string strErro) {
            object[] results = this.Invoke("AtualizaInfoUsuario", new object[] {
                        sessao,
                        idSistema,
                        idUsuario,
                        listainfo,
                        strErro});
            strErro = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAtualizaInfoUsuario(int sessao, int idSistema, int idUsuario, string listainfo, string strErro, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AtualizaInfoUsuario", new object[] {
                        sessao,
                        idSistema,
                        idUsuario,
                        listainfo,
                        strErro}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndAtualizaInfoUsuario(System.IAsyncResult asyncResult, out string strErro) {
            object[] results = this.EndInvoke(asyncResult);
            strErro = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void AtualizaInfoUsuarioAsync(int sessao, int idSistema, int idUsuario, string listainfo, string strErro) {
            this.AtualizaInfoUsuarioAsync(sessao, idSistema, idUsuario, listainfo, strErro, null);
        }
        
        /// <remarks/>
        public void AtualizaInfoUsuarioAsync(int sessao, int idSistema, int idUsuario, string listainfo, string strErro, object userState) {
            if ((this.AtualizaInfoUsuarioOperationCompleted == null)) {
                this.AtualizaInfoUsuarioOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAtualizaInfoUsuarioOperationCompleted);
            }
            this.InvokeAsync("AtualizaInfoUsuario", new object[] {
                        sessao,
                        idSistema,
                        idUsuario,
                        listainfo,
                        strErro}, this.AtualizaInfoUsuarioOperationCompleted, userState);
        }
        
        private void OnAtualizaInfoUsuarioOperationCompleted(object arg) {
            if ((this.AtualizaInfoUsuarioCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AtualizaInfoUsuarioCompleted(this, new AtualizaInfoUsuarioCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.lab-reports.example/enviofrontend/BuscaInfoDosLaudos", RequestNamespace="https://www.lab-reports.example/enviofrontend/", ResponseNamespace="https://www.lab-reports.example/enviofrontend/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool BuscaInfoDosLaudos(int sessao, int idSistema, int idUsuario, string dtInicial, string dtFinal, string dirLocal, ref string listadoc, ref string strErro) {
            object[] results = this.Invoke("BuscaInfoDosLaudos", new object[] {
                        sessao,
                        idSistema,
                        idUsuario,
                        dtInicial,
                        dtFinal,
                        dirLocal,
                        listadoc,
                        strErro});
            listadoc = ((string)(results[1]));
            strErro = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginBuscaInfoDosLaudos(int sessao, int idSistema, int idUsuario, string dtInicial, string dtFinal, string dirLocal, string listadoc, string strErro, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("BuscaInfoDosLaudos", new object[] {
                        sessao,
                        idSistema,
                        idUsuario,
                        dtInicial,
                        dtFinal,
                        dirLocal,
                        listadoc,
                        strErro}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndBuscaInfoDosLaudos(System.IAsyncResult asyncResult, out string listadoc, out string strErro) {
            object[] results = this.EndInvoke(asyncResult);
            listadoc = ((string)(results[1]));
            strErro = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void BuscaInfoDosLaudosAsync(int sessao, int idSistema, int idUsuario, string dtInicial, string dtFinal, string dirLocal, string listadoc, string strErro) {
            this.BuscaInfoDosLaudosAsync(sessao, idSistema, idUsuario, dtInicial, dtFinal, dirLocal, listadoc, strErro, null);
        }
        
        /// <remarks/>
        public void BuscaInfoDosLaudosAsync(int sessao, int idSistema, int idUsuario, string dtInicial, string dtFinal, string dirLocal, string listadoc, string strErro, object userState) {
            if ((this.BuscaInfoDosLaudosOperationCompleted == null)) {
                this.BuscaInfoDosLaudosOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBuscaInfoDosLaudosOperationCompleted);
            }
            this.InvokeAsync("BuscaInfoDosLaudos", new object[] {
                        sessao,
                        idSistema,
                        idUsuario,
                        dtInicial,
                        dtFinal,
                        dirLocal,
                        listadoc,
                        strErro}, this.BuscaInfoDosLaudosOperationCompleted, userState);
        }
        
        private void OnBuscaInfoDosLaudosOperationCompleted(object arg) {
            if ((this.BuscaInfoDosLaudosCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BuscaInfoDosLaudosCompleted(this, new BuscaInfoDosLaudosCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.lab-reports.example/enviofrontend/BuscaInfoDosLaudosTyped", RequestNamespace="https://www.lab-reports.example/enviofrontend/", ResponseNamespace="https://www.lab-reports.example/enviofrontend/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool BuscaInfoDosLaudosTyped(int sessao, int idSistema, int idUsuario, string dtInicial, string dtFinal, string dirLocal, ref System.Data.DataSet listadoc, ref string strErro) {
            object[] results = this.Invoke("BuscaInfoDosLaudosTyped", new object[] {
                        sessao,
                        idSistema,
                        idUsuario,
                        dtInicial,
                        dtFinal,
                        dirLocal,
                        listadoc,
                        strErro});
            listadoc = ((System.Data.DataSet)(results[1]));
            strErro = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginBuscaInfoDosLaudosTyped(int sessao, int idSistema, int idUsuario, string dtInicial, string dtFinal, string dirLocal, System.Data.DataSet listadoc, string strErro, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("BuscaInfoDosLaudosTyped", new object[] {
                        sessao,
                        idSistema,
                        idUsuario,
                        dtInicial,
                        dtFinal,
                        dirLocal,
                        listadoc,
                        strErro}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndBuscaInfoDosLaudosTyped(System.IAsyncResult asyncResult, out System.Data.DataSet listadoc, out string strErro) {
            object[] results = this.EndInvoke(asyncResult);
            listadoc = ((System.Data.DataSet)(results[1]));
            strErro = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void BuscaInfoDosLaudosTypedAsync(int sessao, int idSistema, int idUsuario, string dtInicial, string dtFinal, string dirLocal, System.Data.DataSet listadoc, string strErro) {
            this.BuscaInfoDosLaudosTypedAsync(sessao, idSistema, idUsuario, dtInicial, dtFinal, dirLocal, listadoc, strErro, null);
        }
        
        /// <remarks/>
        public void BuscaInfoDosLaudosTypedAsync(int sessao, int idSistema, int idUsuario, string dtInicial, string dtFinal, string dirLocal, System.Data.DataSet listadoc, string strErro, object userState) {
            if ((this.BuscaInfoDosLaudosTypedOperationCompleted == null)) {
                this.BuscaInfoDosLaudosTypedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBuscaInfoDosLaudosTypedOperationCompleted);
            }
            this.InvokeAsync("BuscaInfoDosLaudosTyped", new object[] {
                        sessao,
                        idSistema,
                        idUsuario,
                        dtInicial,
                        dtFinal,
                        dirLocal,
                        listadoc,
                        strErro}, this.BuscaInfoDosLaudosTypedOperationCompleted, userState);
        }
        
        private void OnBuscaInfoDosLaudosTypedOperationCompleted(object arg) {
            if ((this.BuscaInfoDosLaudosTypedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BuscaInfoDosLaudosTypedCompleted(this, new BuscaInfoDosLaudosTypedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.lab-reports.example/enviofrontend/VerificarVersao", RequestNamespace="https://www.lab-reports.example/enviofrontend/", ResponseNamespace="https://www.lab-reports.example/enviofrontend/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool VerificarVersao(string strCripto, int idSiscom, ref string versao, ref string strErro) {
            object[] results = this.Invoke("VerificarVersao", new object[] {
                        strCripto,
                        idSiscom,
                        versao,
                        strErro});
            versao = ((string)(results[1]));
            strErro = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginVerificarVersao(string strCripto, int idSiscom, string versao, string strErro, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("VerificarVersao", new object[] {
                        strCripto,
                        idSiscom,
                        versao,
                        strErro}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndVerificarVersao(System.IAsyncResult asyncResult, out string versao, out string strErro) {
            object[] results = this.EndInvoke(asyncResult);
            versao = ((string)(results[1]));
            strErro = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void VerificarVersaoAsync(string strCripto, int idSiscom, string versao, string strErro) {
            this.VerificarVersaoAsync(strCripto, idSiscom, versao, strErro, null);
        }
        
        /// <remarks/>
        public void VerificarVersaoAsync(string strCripto, int idSiscom, string versao, string strErro, object userState) {
            if ((this.VerificarVersaoOperationCompleted == null)) {
                this.VerificarVersaoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnVerificarVersaoOperationCompleted);
            }
            this.InvokeAsync("VerificarVersao", new object[] {
                        strCripto,
                        idSiscom,
                        versao,
                        strErro}, this.VerificarVersaoOperationCompleted, userState);
        }
        
        private void OnVerificarVersaoOperationCompleted(object arg) {
            if ((this.VerificarVersaoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VerificarVersaoCompleted(this, new VerificarVersaoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.lab-reports.example/enviofrontend/BuscaTextoLaudo", RequestNamespace="https://www.lab-reports.example/enviofrontend/", ResponseNamespace="https://www.lab-reports.example/enviofrontend/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool BuscaTextoLaudo(int sessao, int idSistema, int idUsua, int idDoc, ref string texto, ref string strErro) {
            object[] results = this.Invoke("BuscaTextoLaudo", new object[] {
                        sessao,
                        idSistema,
                        idUsua,
                        idDoc,
                        texto,
                        strErro});
            texto = ((string)(results[1]));
            strErro = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginBuscaTextoLaudo(int sessao, int idSistema, int idUsua, int idDoc, string texto, string strErro, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("BuscaTextoLaudo", new object[] {
                        sessao,
                        idSistema,
                        idUsua,
                        idDoc,
                        texto,
                        strErro}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndBuscaTextoLaudo(System.IAsyncResult asyncResult, out string texto, out string strErro) {
            object[] results = this.EndInvoke(asyncResult);
            texto = ((string)(results[1]));
            strErro = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void BuscaTextoLaudoAsync(int sessao, int idSistema, int idUsua, int idDoc, string texto, string strErro) {
            this.BuscaTextoLaudoAsync(sessao, idSistema, idUsua, idDoc, texto, strErro, null);
        }
        
        /// <remarks/>
        public void BuscaTextoLaudoAsync(int sessao, int idSistema, int idUsua, int idDoc, string texto, string strErro, object userState) {
            if ((this.BuscaTextoLaudoOperationCompleted == null)) {
                this.BuscaTextoLaudoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBuscaTextoLaudoOperationCompleted);
            }
            this.InvokeAsync("BuscaTextoLaudo", new object[] {
                        sessao,
                        idSistema,
                        idUsua,
                        idDoc,
                        texto,
                        strErro}, this.BuscaTextoLaudoOperationCompleted, userState);
        }
        
        private void OnBuscaTextoLaudoOperationCompleted(object arg) {
            if ((this.BuscaTextoLaudoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BuscaTextoLaudoCompleted(this, new BuscaTextoLaudoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.lab-reports.example/enviofrontend/BuscaTextoLaudoCompress", RequestNamespace="https://www.lab-reports.example/enviofrontend/", ResponseNamespace="https://www.lab-reports.example/enviofrontend/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool BuscaTextoLaudoCompress(int sessao, int idSistema, int idUsua, int idDoc, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] ref byte[] textocomp, ref string strErro) {
            object[] results = this.Invoke("BuscaTextoLaudoCompress", new object[] {
                        sessao,
                        idSistema,
                        idUsua,
                        idDoc,
                        textocomp,
                        strErro});
            textocomp = ((byte[])(results[1]));
            strErro = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginBuscaTextoLaudoCompress(int sessao, int idSistema, int idUsua, int idDoc, byte[] textocomp, string strErro, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("BuscaTextoLaudoCompress", new object[] {
                        sessao,
                        idSistema,
                        idUsua,
                        idDoc,
                        textocomp,
                        strErro}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndBuscaTextoLaudoCompress(System.IAsyncResult asyncResult, out byte[] textocomp, out string strErro) {
            object[] results = this.EndInvoke(asyncResult);
            textocomp = ((byte[])(results[1]));
            strErro = ((string)(results[2]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void BuscaTextoLaudoCompressAsync(int sessao, int idSistema, int idUsua, int idDoc, byte[] textocomp, string strErro) {
            this.BuscaTextoLaudoCompressAsync(sessao, idSistema, idUsua, idDoc, textocomp, strErro, null);
        }
        
        /// <remarks/>
        public void BuscaTextoLaudoCompressAsync(int sessao, int idSistema, int idUsua, int idDoc, byte[] textocomp, string strErro, object userState) {
            if ((this.BuscaTextoLaudoCompressOperationCompleted == null)) {
                this.BuscaTextoLaudoCompressOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBuscaTextoLaudoCompressOperationCompleted);
            }
            this.InvokeAsync("BuscaTextoLaudoCompress", new object[] {
                        sessao,
                        idSistema,
                        idUsua,
                        idDoc,
                        textocomp,
                        strErro}, this.BuscaTextoLaudoCompressOperationCompleted, userState);
        }
        
        private void OnBuscaTextoLaudoCompressOperationCompleted(object arg) {
            if ((this.BuscaTextoLaudoCompressCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BuscaTextoLaudoCompressCompleted(this, new BuscaTextoLaudoCompressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.lab-reports.example/enviofrontend/Browse", RequestNamespace="https://www.lab-reports.example/enviofrontend/", ResponseNamespace="https://www.lab-reports.example/enviofrontend/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FileInformation[] Browse(string pathServidor, string laboratorio, string cdDoc, ref string erro) {
            object[] results = this.Invoke("Browse", new object[] {
                        pathServidor,
                        laboratorio,
                        cdDoc,
                        erro});
            erro = ((string)(results[1]));
            return ((FileInformation[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginBrowse(string pathServidor, string laboratorio, string cdDoc, string erro, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Browse", new object[] {
                        pathServidor,
                        laboratorio,
                        cdDoc,
                        erro}, callback, asyncState);
        }
        
        /// <remarks/>
        public FileInformation[] EndBrowse(System.IAsyncResult asyncResult, out string erro) {
            object[] results = this.EndInvoke(asyncResult);
            erro = ((string)(results[1]));
            return ((FileInformation[])(results[0]));
        }
        
        /// <remarks/>
        public void BrowseAsync(string pathServidor, string laboratorio, string cdDoc, string erro) {
            this.BrowseAsync(pathServidor, laboratorio, cdDoc, erro, null);
        }
        
        /// <remarks/>
        public void BrowseAsync(string pathServidor, string laboratorio, string cdDoc, string erro, object userState) {
            if ((this.BrowseOperationCompleted == null)) {
                this.BrowseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBrowseOperationCompleted);
            }
            this.InvokeAsync("Browse", new object[] {
                        pathServidor,
                        laboratorio,
                        cdDoc,
                        erro}, this.BrowseOperationCompleted, userState);
        }
        
        private void OnBrowseOperationCompleted(object arg) {
            if ((this.BrowseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BrowseCompleted(this, new BrowseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://www.lab-reports.example/enviofrontend/BrowseFolder", RequestNamespace="https://www.lab-reports.example/enviofrontend/", ResponseNamespace="https://www.lab-reports.example/enviofrontend/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FileInformation[] BrowseFolder(int idUsua, string pathServidor, string laboratorio, string cdDoc, ref string posicao, ref string erro) {
            object[] results = this.Invoke("BrowseFolder", new object[] {
                        idUsua,
                        pathServidor,
                        laboratorio,
                        cdDoc,
                        posicao,
                        erro});
            posicao = ((string)(results[1]));
            erro = ((string)(results[2]));
            return ((FileInformation[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginBrowseFolder(int idUsua, string pathServidor, string laboratorio, string cdDoc, string posicao, string erro, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("BrowseFolder", new object[] {
                        idUsua,
                        pathServidor,
                        laboratorio,
                        cdDoc,
                        posicao,
                        erro}, callback, asyncState);
        }
        
        /// <remarks/>
        public FileInformation[] EndBrowseFolder(System.IAsyncResult asyncResult, out string posicao, out string erro) {
            object[] results = this.EndInvoke(asyncResult);
            posicao = ((string)(results[1]));
            erro = ((string)(results[2]));
            return ((FileInformation[])(results[0]));
        }
        
        /// <remarks/>
        public void BrowseFolderAsync(int idUsua, string pathServidor, string laboratorio, string cdDoc, string posicao, string erro) {
            this.BrowseFolderAsync(idUsua, pathServidor, laboratorio, cdDoc, posicao, erro, null);
        }
        
        /// <remarks/>
        public void BrowseFolderAsync(int idUsua, string pathServidor, string laboratorio, string cdDoc, string posicao, string erro, object userState) {
            if ((this.BrowseFolderOperationCompleted == null)) {
                this.BrowseFolderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBrowseFolderOperationCompleted);
            }
            this.InvokeAsync("BrowseFolder", new object[] {
                        idUsua,
                        pathServidor,
                        laboratorio,
                        cdDoc,
                        posicao,
                        erro}, this.BrowseFolderOperationCompleted, userState);
        }
        
        private void OnBrowseFolderOperationCompleted(object arg) {
            if ((this.BrowseFolderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BrowseFolderCompleted(this, new BrowseFolderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www.lab-reports.example/enviofrontend/")]
    public class FileInformation {
        
        private string nameField;
        
        private long sizeField;
        
        private System.DateTime creadedDateField;
        
        private System.DateTime lastModifiedField;
        
        private System.DateTime lastAccessField;
        
        private string fileTypeField;
        
        private string fileLocationField;
        
        private byte[] fileContentField;
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public long Size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime CreadedDate {
            get {
                return this.creadedDateField;
            }
            set {
                this.creadedDateField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime LastModified {
            get {
                return this.lastModifiedField;
            }
            set {
                this.lastModifiedField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime LastAccess {
            get {
                return this.lastAccessField;
            }
            set {
                this.lastAccessField = value;
            }
        }
        
        /// <remarks/>
        public string FileType {
            get {
                return this.fileTypeField;
            }
            set {
                this.fileTypeField = value;
            }
        }
        
        /// <remarks/>
        public string FileLocation {
            get {
                return this.fileLocationField;
            }
            set {
                this.fileLocationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] FileContent {
            get {
                return this.fileContentField;
            }
            set {
                this.fileContentField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void AutenticacaoCompletedEventHandler(object sender, AutenticacaoCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AutenticacaoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AutenticacaoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public int idusua {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[1]));
            }
        }
        
        /// <remarks/>
        public int sessao {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[2]));
            }
        }
        
        /// <remarks/>
        public string strCripto {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[3]));
            }
        }
        
        /// <remarks/>
        public string strErro {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[4]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void AtualizaInfoUsuarioCompletedEventHandler(object sender, AtualizaInfoUsuarioCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AtualizaInfoUsuarioCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AtualizaInfoUsuarioCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public string strErro {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void BuscaInfoDosLaudosCompletedEventHandler(object sender, BuscaInfoDosLaudosCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BuscaInfoDosLaudosCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal BuscaInfoDosLaudosCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public string listadoc {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
        
        /// <remarks/>
        public string strErro {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[2]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void BuscaInfoDosLaudosTypedCompletedEventHandler(object sender, BuscaInfoDosLaudosTypedCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BuscaInfoDosLaudosTypedCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal BuscaInfoDosLaudosTypedCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public System.Data.DataSet listadoc {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[1]));
            }
        }
        
        /// <remarks/>
        public string strErro {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[2]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void VerificarVersaoCompletedEventHandler(object sender, VerificarVersaoCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VerificarVersaoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal VerificarVersaoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public string versao {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
        
        /// <remarks/>
        public string strErro {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[2]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void BuscaTextoLaudoCompletedEventHandler(object sender, BuscaTextoLaudoCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BuscaTextoLaudoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal BuscaTextoLaudoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public string texto {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
        
        /// <remarks/>
        public string strErro {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[2]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void BuscaTextoLaudoCompressCompletedEventHandler(object sender, BuscaTextoLaudoCompressCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BuscaTextoLaudoCompressCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal BuscaTextoLaudoCompressCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public byte[] textocomp {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[1]));
            }
        }
        
        /// <remarks/>
        public string strErro {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[2]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void BrowseCompletedEventHandler(object sender, BrowseCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BrowseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal BrowseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public FileInformation[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((FileInformation[])(this.results[0]));
            }
        }
        
        /// <remarks/>
        public string erro {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    public delegate void BrowseFolderCompletedEventHandler(object sender, BrowseFolderCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BrowseFolderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal BrowseFolderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public FileInformation[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((FileInformation[])(this.results[0]));
            }
        }
        
        /// <remarks/>
        public string posicao {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
        
        /// <remarks/>
        public string erro {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[2]));
            }
        }
    }
}

#pragma warning restore 1591
